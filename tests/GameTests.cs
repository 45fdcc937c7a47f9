using System.Windows;
using System.Windows.Controls;
using Xunit;

namespace tests
{
    /// <summary>
    /// Plays the game as the plug-in stand-in runs it: tictactoe.App is started, and each click is
    /// followed by the dispatcher's work, as the computer's move runs on a timer.
    /// </summary>
    public class GameTests
    {
        Plugin plugin = new Plugin(new tictactoe.App());

        public GameTests()
        {
            plugin.Start();
        }

        void Click(params string[] names)
        {
            foreach (string name in names)
            {
                plugin.Click(name);
                plugin.Run();
            }
        }

        Button Named(string name)
        {
            return (Button)((FrameworkElement)Application.Current.RootVisual).FindName(name);
        }

        Button Cell(int i)
        {
            return Named("btn" + i);
        }

        string Board()
        {
            string board = "";
            for (int i = 1; i <= 9; i++)
                board += string.IsNullOrEmpty((string)Cell(i).Content) ? "-" : (string)Cell(i).Content;
            return board;
        }

        [Fact]
        public void StartShowsAnEmptyBoardThatWaitsForBegin()
        {
            for (int i = 1; i <= 9; i++)
            {
                Assert.Equal(72, Cell(i).FontSize);
                Assert.Equal("Comic Sans MS", Cell(i).FontFamily.Source);
            }
            Assert.Equal("Begin", Named("reset").Content);
            Click("btn1");
            Assert.Equal("---------", Board());
        }

        [Fact]
        public void ResetClearsAndEnablesTheBoardForThePlayer()
        {
            Click("reset");
            Assert.Equal("Reset", Named("reset").Content);
            Click("btn1", "btn2", "btn9", "CancelButton", "reset");
            Assert.Equal("---------", Board());
            for (int i = 1; i <= 9; i++)
                Assert.True(Cell(i).IsEnabled);
            Click("btn4");
            Assert.Equal("---XO----", Board());
        }

        [Fact]
        public void ThePlayerPutsXOnlyOnAnEmptyCell()
        {
            Click("reset", "btn1");
            Assert.Equal("X---O----", Board());
            Click("btn5", "btn1");
            Assert.Equal("X---O----", Board());
            Click("btn9");
            Assert.Equal("XO--O---X", Board());
        }
    }
}
