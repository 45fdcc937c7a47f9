/*
 * Shows a child window whose text is the string given to the constructor, set once the window
 * loads; Cancel clears the text and closes the window by setting DialogResult to false.
 */
using System.Windows;
using System.Windows.Controls;

namespace tictactoe
{
    public partial class MsgBox : ChildWindow
    {
        string msg = "";
        public MsgBox(string msg)
        {
            InitializeComponent();
            this.msg = msg;
            Loaded += new RoutedEventHandler(MsgBox_Loaded);
        }

        void MsgBox_Loaded(object sender, RoutedEventArgs e)
        {
            txtmsg.Text = msg;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            txtmsg.Text = "";
            this.DialogResult = false;
        }
    }
}
