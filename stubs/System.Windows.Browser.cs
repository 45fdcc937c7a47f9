// Stand-in for the page that hosts the plug-in (System.Windows.Browser): a script handed to the
// page goes to standard error, where the page's script errors would show.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        static HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
