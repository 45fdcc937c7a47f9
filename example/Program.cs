using System;
using System.Windows;
using System.Windows.Controls;

namespace example
{
    /// <summary>
    /// Does the plug-in's part: starts the game, then clicks the button named on each line of
    /// standard input (btn1..btn9, reset, CancelButton) and prints the board and any open message.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Plugin plugin = new Plugin(new tictactoe.App());
            plugin.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                plugin.Click(line.Trim());
                plugin.Run();
                FrameworkElement page = (FrameworkElement)Application.Current.RootVisual;
                Console.WriteLine("> " + line.Trim());
                for (int i = 1; i <= 9; i++)
                {
                    string cell = ((Button)page.FindName("btn" + i)).Content as string;
                    Console.Write(string.IsNullOrEmpty(cell) ? "-" : cell);
                    if (i % 3 == 0)
                        Console.WriteLine();
                }
                foreach (ChildWindow w in plugin.Windows)
                    Console.WriteLine(((TextBlock)w.FindName("txtmsg")).Text);
            }
            plugin.Exit();
        }
    }
}
