/*
 * Runs a tic-tac-toe game where the user plays X against a computer O on nine buttons named btn1
 * to btn9. The pos array mirrors the buttons, where the index is the button number minus 1. The
 * userturn flag gates input: reset_Click turns it on, and ParseClick records the user's move,
 * turns it off and, if the game goes on, starts the timer. dt_Tick then picks the computer's move
 * through a fixed priority of strategies and hands the turn back. CheckWin runs after each move
 * and reports the result through MsgBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace tictactoe
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Board state, one char per cell in row-major order: 0-2 top row, 3-5 middle, 6-8 bottom;
        /// '-' marks an empty cell, 'X' the user and 'O' the computer.
        /// </summary>
        char[] pos = { '-', '-', '-', '-', '-', '-', '-', '-', '-' };
        bool start = true;
        /// <summary>
        /// True only while the user may place a mark; it starts false, so board clicks are ignored
        /// until the Begin button is pressed.
        /// </summary>
        bool userturn = false;
        /// <summary>
        /// One-shot timer that delays the computer's reply; PlayPhone starts it and dt_Tick stops
        /// it, so each start yields a single computer move.
        /// </summary>
        System.Windows.Threading.DispatcherTimer dt = new System.Windows.Threading.DispatcherTimer();
        public MainPage()
        {
            InitializeComponent();
            // The TimeSpan(long) constructor counts 100-nanosecond ticks, so 3000 ticks is 0.3 ms
            // and the computer answers almost at once.
            dt.Interval = new TimeSpan(3000);
            dt.Tick += new EventHandler(dt_Tick);
            for(int i = 1; i<= 9; i++)
            {
                // Buttons are found by name, so the XAML must define btn1 through btn9.
                Button b = (Button)FindName("btn" + i);
                b.FontSize = 72;
                b.FontFamily = new FontFamily("Comic Sans MS");
            }
        }

        private void reset_Click(object sender, RoutedEventArgs e)
        {
            // The first press relabels the button from Begin to Reset; both branches then give the
            // user the first move.
            if (reset.Content.ToString() == "Begin")
            {
                reset.Content = "Reset";
                userturn = start = true;
            }
            else
                userturn = start = true;

            // Clears the model and the buttons together; re-enabling undoes the disabling that
            // ColorMe applies after a win.
            for (int i = 0; i < pos.Length; i++)
            {
                pos[i] = '-';
                Button b = (Button)FindName("btn" + (i + 1));
                b.IsEnabled = true;
                b.Content = "";
            }
        }

        /// <summary>
        /// Shared click handler for all nine board buttons.
        /// </summary>
        private void ParseClick(object sender, EventArgs e)
        {
            if (userturn)
            {
                start = false;

                Button b = (Button)sender;
                // Reads the single digit after "btn" as the cell number, e.g. "btn7" gives 7 and
                // then index 6; this depends on each name having exactly one digit.
                int t = int.Parse(b.Name.Substring(3, 1));
                t--;
                // A click on an occupied cell is ignored and the turn stays with the user.
                if (pos[t] == '-')
                {
                    pos[t] = 'X';
                    b.Content = "X";
                    userturn = false;
                    // The computer moves only if the user's move did not end the game; otherwise
                    // userturn stays false until a reset.
                    if (!CheckWin())
                        PlayPhone();
                }
            }
        }

        private void PlayPhone()
        {
            if (!userturn)
            {
                dt.Start();
            }
        }

        /// <summary>
        /// Tries strategies in a fixed priority: win, block, take the centre, answer a diagonal
        /// corner pair, take a random corner, take any random cell. Each step runs only while
        /// userturn is still false, so the first step that places an O ends the search by setting
        /// userturn to true.
        /// </summary>
        private void dt_Tick(object sender, EventArgs e)
        {
            int t;
            #region LOGIC
            //Attempt to win
            if (!userturn)
            {
                // With 'O', PlayWinAvoid finds the free cell that completes a line already holding
                // two O marks.
                t = PlayWinAvoid('O');
                if (t >= 0)
                {
                    pos[t] = 'O';
                    Button b = (Button)FindName("btn" + (t + 1));
                    b.Content = "O";
                    userturn = true;
                }
                else userturn = false;
            }

            //Avoid Losing
            if (!userturn)
            {
                // With 'X', the same search finds the cell that would complete the user's line,
                // and an O is placed there to block it.
                t = PlayWinAvoid('X');
                if (t >= 0)
                {
                    pos[t] = 'O';
                    Button b = (Button)FindName("btn" + (t + 1));
                    b.Content = "O";
                    userturn = true;
                }
                else userturn = false;
            }

            if (pos[4] == '-')
                if (!userturn)
                {
                    userturn = true;
                    pos[4] = 'O';
                    btn5.Content = "O";
                }

            if (!userturn)
            {
                int i = CounterDoubleAttack();
                if (i >= 0)
                {
                    pos[i] = 'O';
                    Button b = (Button)FindName("btn" + (i + 1));
                    b.Content = "O";
                    userturn = true;
                }
                else userturn = false;
            }

            if (!userturn)
            {
                int i = GiveCorner();
                if (i >= 0)
                {
                    pos[i] = 'O';
                    Button b = (Button)FindName("btn" + (i + 1));
                    b.Content = "O";
                    userturn = true;
                }
                else userturn = false;
            }

            if (!userturn)
            {
                int i = GiveRandom();
                if (i >= 0)
                {
                    pos[i] = 'O';
                    Button b = (Button)FindName("btn" + (i + 1));
                    b.Content = "O";
                    userturn = true;
                }
                else userturn = false;
            }
            #endregion  
            // When CheckWin reports the game over, userturn is cleared so further board clicks are
            // ignored.
            if (CheckWin())
                userturn = false;

            // Stopping here keeps the timer from firing again before the next user move.
            dt.Stop();
        }

        /// <summary>
        /// Packs the free corner indices (0, 2, 6, 8) into the front of corners and picks one at
        /// random; e.g. with only 2 and 8 free, corners starts {2, 8}, count is 2 and Next(0, 2)
        /// gives index 0 or 1. Returns -11 when no corner is free.
        /// </summary>
        private int GiveCorner()
        {
            int[] corners = new int[4];
            int count = 0;

            if(pos[0] == '-')
            {
                corners[count] = 0;
                count++;
            }
            if (pos[2] == '-')
            {
                corners[count] = 2;
                count++;
            }
            if (pos[6] == '-')
            {
                corners[count] = 6;
                count++;
            }
            if (pos[8] == '-')
            {
                corners[count] = 8;
                count++;
            }

            if (count <= 0)
                return -11;
            Random r = new Random(DateTime.Now.Millisecond);
            count = r.Next(0, count);
            return corners[count];
        }

        /// <summary>
        /// Same approach as GiveCorner but over all nine cells; it returns -11 only when the board
        /// is full.
        /// </summary>
        private int GiveRandom()
       {
           int[] temp = new int[9];
           int count = 0;
           for (int i = 0; i < pos.Length; i++ )
           {
               if(pos[i] == '-')
               {
                   temp[count] = i;
                   count++;
               }
           }
           if(count <= 0)
               return -11;
           Random r = new Random(DateTime.Now.Millisecond);
            count = r.Next(0, count);
            return temp[count];
       }

       /// <summary>
       /// Returns the empty cell that would complete a line holding two _c marks, or -11 if there
       /// is none. Diagonals are checked first, then rows, then columns, and the first match is
       /// returned.
       /// </summary>
       private int PlayWinAvoid(char _c)
       {
           #region CROSS CHECK
           if (pos[0] == _c && pos[4] == _c && pos[8] == '-')
               return 8;
           else 
           if (pos[0] == _c && pos[4] == '-' && pos[8] == _c)
               return 4;
           else
           if (pos[0] == '-' && pos[4] == _c && pos[8] == _c)
               return 0;

           else
           if (pos[6] == _c && pos[4] == _c && pos[2] == '-')
               return 2;
           else
           if (pos[6] == _c && pos[4] == '-' && pos[2] == _c)
               return 4;
           else
           if (pos[6] == '-' && pos[4] == _c && pos[2] == _c)
               return 6;
#endregion
           for (int i = 0; i < 9; i += 3)
           {
               // h is the empty cell tested, and m and d are the two cells that must hold _c. For
               // the row starting at i = 3, the passes test 5 against 4 and 3, then 4 against 5
               // and 3, then 3 against 4 and 5, so every position of the gap is covered.
               int h = i + 2, m = i + 1, d = i;
               for (int k = 0; k < 3; k++, h--)
               {
                   switch (k)
                   {
                       case 1:
                           m++; break;
                       case 2:
                           m--;
                           d += 2; break;
                   }
                   if (pos[h] == '-' && pos[m] == _c && pos[d] == _c)
                       return h;
               }
           }
           for (int i = 0; i < 3; i++)
           {
               // Same gap rotation down a column in steps of 3: for column i = 0, the passes test
               // 6 against 3 and 0, then 3 against 6 and 0, then 0 against 3 and 6.
               int h = i + 6, m = i + 3, d = i;
               for (int k = 0; k < 3; k++, h -= 3)
               {
                   switch (k)
                   {
                       case 1:
                           m += 3; break;
                       case 2:
                           m -= 3;
                           d += 6; break;
                   }
                   if (pos[h] == '-' && pos[m] == _c && pos[d] == _c)
                       return h;
               }
           }
           return -11;
       }

       /// <summary>
       /// When X holds both ends of a diagonal, returns the first free edge cell from a fixed pair
       /// (1 then 3, or 5 then 7); otherwise returns -11.
       /// </summary>
       private int CounterDoubleAttack()
       {
           if(pos[0] == 'X' && pos[8] == 'X')
           {
               if (pos[1] == '-')
                   return 1;
               if (pos[3] == '-')
                   return 3;
           }

           if(pos[2] == 'X' && pos[6] == 'X')
           {
               if (pos[5] == '-')
                   return 5;
               if (pos[7] == '-')
                   return 7;
           }

           return -11;
       }

        /// <summary>
        /// Checks rows, then columns, then diagonals. A line of three equal cells counts only when
        /// AnnounceWinner accepts its mark, so an empty line of '-' is skipped. The first win found
        /// is announced and passed to ColorMe; with no win, a full board counts as a tie.
        /// </summary>
        private bool CheckWin()
        {
            #region ROW (HOr)
            if (pos[0] == pos[1] && pos[1] == pos[2])
            {
                if (AnnounceWinner(pos[1]))
                {
                    ColorMe(0, 1, 2);
                    return true;
                }
            }
            if (pos[3] == pos[4] && pos[4] == pos[5])
            {
                if (AnnounceWinner(pos[4]))
                {
                    ColorMe(3, 4, 5);
                    return true;
                }
            }
            if (pos[6] == pos[7] && pos[7] == pos[8])
            {
                if (AnnounceWinner(pos[7]))
                {
                    ColorMe(6, 7, 8);
                    return true;
                }
            }
            #endregion
            #region COLUMN (VERT)
            if (pos[0] == pos[3] && pos[3] == pos[6])
            {
                if (AnnounceWinner(pos[3]))
                {
                    ColorMe(0, 3, 6);
                    return true;
                }
            }
            if (pos[1] == pos[4] && pos[4] == pos[7])
            {
                if (AnnounceWinner(pos[7]))
                {
                    ColorMe(1, 4, 7);
                    return true;
                }
            }
            if (pos[2] == pos[5] && pos[5] == pos[8])
            {
                if (AnnounceWinner(pos[5]))
                {
                    ColorMe(2, 5, 8);
                    return true;
                }
            }
            #endregion
            #region CROSS
            if (pos[0] == pos[4] && pos[4] == pos[8])
            {
                if (AnnounceWinner(pos[4]))
                {
                    ColorMe(0, 4, 8);
                    return true;
                }
            }
            if (pos[6] == pos[4] && pos[4] == pos[2])
            {
                if (AnnounceWinner(pos[4]))
                {
                    ColorMe(6, 4, 2);
                    return true;
                }
            }
            #endregion
            // flag stays true only if no cell is '-', meaning all nine are filled.
            bool flag = true;
            for (int i = 0; i < 9; i++)
            {
                if (pos[i] == '-')
                    flag = false;
            }
            if (flag)
            {
                MsgBox m = new MsgBox("Its a Tie !");
                m.Show();
                // A tie resets the board at once and gives the user the next move; a win instead
                // waits for the Reset button.
                reset_Click(null, null);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Shows the result for X or O and returns true; any other char, such as '-', returns false
        /// with no message.
        /// </summary>
        private bool AnnounceWinner(char c)
        {
            if (c == 'X')
            {
                MsgBox m = new MsgBox("You Won !");
                m.Show();
                return true;
            }
            else if (c == 'O')
            {
                MsgBox m = new MsgBox("You Lose !");
                m.Show();
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Disables the six buttons outside the winning line a, b, c, leaving only the winning
        /// three enabled and blocking further play.
        /// </summary>
        private void ColorMe(int a, int b, int c)
        {
            for (int i = 0; i < 9; i++)
                if(i != a && i != b && i!= c)
                {
                    Button bt = (Button)FindName("btn" + (i + 1));
                    bt.IsEnabled = false;
                }
        }
        /// <summary>
        /// Sets the backgrounds of all nine buttons to transparent.
        /// </summary>
        private void ResetColor()
        {
            for (int i = 1; i <= 9; i++)
            {
                Button bt = (Button)FindName("btn" + i);
                bt.Background = new SolidColorBrush(Colors.Transparent);
            }
        }
}
}
