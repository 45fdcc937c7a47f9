using System;
using System.IO;
using System.Threading;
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
        /// <summary>
        /// Constructing the App also makes it Application.Current, which Named reads through
        /// RootVisual.
        /// </summary>
        Plugin plugin = new Plugin(new tictactoe.App());

        public GameTests()
        {
            plugin.Start();
        }

        /// <summary>
        /// Each name gets its own Run, so one click's work is finished before the next click; tests
        /// that call plugin.Click alone leave that work pending on purpose.
        /// </summary>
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

        /// <summary>
        /// Cells are read in the order btn1 to btn9. For example, X on btn1 and O on btn5 give
        /// "X---O----".
        /// </summary>
        string Board()
        {
            string board = "";
            for (int i = 1; i <= 9; i++)
                board += string.IsNullOrEmpty((string)Cell(i).Content) ? "-" : (string)Cell(i).Content;
            return board;
        }

        /// <summary>
        /// Gives null when no window is open; otherwise it reads only the bottom window,
        /// Windows[0].
        /// </summary>
        string Message()
        {
            return plugin.Windows.Count == 0 ? null : ((TextBlock)plugin.Windows[0].FindName("txtmsg")).Text;
        }

        /// <summary>
        /// The computer's corner is random, so a game is begun again until it lands on the one wanted.
        /// </summary>
        void BeginUntil(int corner, params string[] moves)
        {
            // The loop gives up after 1000 rounds, so a corner that never comes fails the Assert
            // below instead of hanging.
            int tries = 0;
            do
            {
                Thread.Sleep(1);
                Click("reset");
                Click(moves);
            }
            while (Cell(corner).Content as string != "O" && ++tries < 1000);
            Assert.Equal("O", Cell(corner).Content);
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
            // Before the first reset the cells take no move, so the board stays empty.
            Click("btn1");
            Assert.Equal("---------", Board());
        }

        [Fact]
        public void ResetClearsAndEnablesTheBoardForThePlayer()
        {
            Click("reset");
            Assert.Equal("Reset", Named("reset").Content);
            // X on 1, 2 and 9 loses to O's diagonal 3-5-7. CancelButton then closes the result
            // window so that reset reaches the page.
            Click("btn1", "btn2", "btn9", "CancelButton", "reset");
            Assert.Equal("---------", Board());
            for (int i = 1; i <= 9; i++)
                Assert.True(Cell(i).IsEnabled);
            // On a fresh board the computer answers X on 4 by taking the centre, 5.
            Click("btn4");
            Assert.Equal("---XO----", Board());
        }

        [Fact]
        public void ThePlayerPutsXOnlyOnAnEmptyCell()
        {
            Click("reset", "btn1");
            Assert.Equal("X---O----", Board());
            // Both cells are already taken, by O and by X, so neither click changes the board.
            Click("btn5", "btn1");
            Assert.Equal("X---O----", Board());
            Click("btn9");
            Assert.Equal("XO--O---X", Board());
        }

        [Fact]
        public void TheComputerRepliesOnTheTimerTick()
        {
            Click("reset");
            // Without Run, the X is placed but the computer's reply waits on the timer tick.
            plugin.Click("btn1");
            Assert.Equal("X--------", Board());
            plugin.Run();
            Assert.Equal("X---O----", Board());
            Click("btn9");
            Assert.Equal("XO--O---X", Board());
            // With X on 1 and 2, the computer blocks the top row on 3.
            Click("reset", "btn1", "btn2");
            Assert.Equal("XXO-O----", Board());
        }

        [Fact]
        public void TheComputerWinsBeforeItBlocksAndTakesAnyFreeCellLast()
        {
            Click("reset", "btn9", "btn1", "btn3");
            Assert.Equal("XOX-O--OX", Board());
            Assert.Equal("You Lose !", Message());

            Click("CancelButton");
            BeginUntil(1, "btn5");
            Click("btn2", "btn8", "btn7", "btn9");
            // After these moves, the last O may land on either remaining free cell, so both boards
            // are accepted.
            Assert.Contains(Board(), new string[] { "OXOOX-XOX", "OXO-XOXOX" });
        }

        [Fact]
        public void LosingShowsTheResultAndEndsTheGame()
        {
            Click("reset", "btn1", "btn2", "btn9");
            Assert.Equal("XXO-O-O-X", Board());
            Assert.Equal("You Lose !", Message());
            // Only the cells of O's winning diagonal, 3, 5 and 7, stay enabled; the clicks below
            // still change nothing.
            for (int i = 1; i <= 9; i++)
                Assert.Equal(i == 3 || i == 5 || i == 7, Cell(i).IsEnabled);
            Click("CancelButton", "btn3", "btn5", "btn4");
            Assert.Equal("XXO-O-O-X", Board());
        }

        [Fact]
        public void WinningShowsTheResultAndEndsTheGame()
        {
            // X on 1 and 6, with O on 5 and corner 7, lets X on 3 and 9 complete column 3-6-9.
            BeginUntil(7, "btn1", "btn6");
            Click("btn3", "btn9");
            Assert.Equal("XOX-OXO-X", Board());
            Assert.Equal("You Won !", Message());
            for (int i = 1; i <= 9; i++)
                Assert.Equal(i == 3 || i == 6 || i == 9, Cell(i).IsEnabled);
        }

        [Fact]
        public void ATieClearsTheBoardForTheNextRound()
        {
            Click("reset", "btn1", "btn2", "btn7", "btn6", "btn8");
            Assert.Equal("Its a Tie !", Message());
            // Here the board is already cleared while the tie message is still open.
            Assert.Equal("---------", Board());
            Click("CancelButton", "btn1");
            Assert.Equal("X---O----", Board());
        }

        [Fact]
        public void TheResultWindowTakesTheClicksUntilOk()
        {
            Click("reset", "btn1", "btn2");
            // The result window appears only once Run has worked through the dispatcher, so no
            // message is shown yet.
            plugin.Click("btn9");
            Assert.Equal("", Message() ?? "");
            plugin.Run();
            Assert.Equal("You Lose !", Message());
            // While the window is open, clicks go to it, so reset on the page has no effect.
            Click("reset");
            Assert.Equal("XXO-O-O-X", Board());

            ChildWindow box = plugin.Windows[0];
            Click("CancelButton");
            Assert.Empty(plugin.Windows);
            Assert.Equal(false, box.DialogResult);
            Assert.Equal("", ((TextBlock)box.FindName("txtmsg")).Text);
            Click("reset");
            Assert.Equal("---------", Board());
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePageAndTheGameGoesOn()
        {
            // This handler is added on top of the app's own, so the reset click throws.
            Named("reset").Click += delegate { throw new InvalidOperationException("broken \"cell\""); };
            TextWriter stderr = Console.Error;
            StringWriter page = new StringWriter();
            Console.SetError(page);
            try
            {
                plugin.Click("reset");
                // The report reaches the page only when Run handles the work queued by the error
                // handler.
                Assert.Equal("", page.ToString());
                plugin.Run();
            }
            finally
            {
                // Standard error is restored in finally so that a failed assertion doesn't leave
                // it captured for other tests.
                Console.SetError(stderr);
            }
            // The expected text shows the double quotes of the message turned into single quotes.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application broken 'cell'", page.ToString());
            // The game still plays normally after the error.
            Click("btn1");
            Assert.Equal("X---O----", Board());
        }
    }
}
