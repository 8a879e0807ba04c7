using System.Windows.Forms;
using mshtml;
using AxSHDocVw;

namespace Bradanor.PrivaVio.Gui
{
    /// <summary>
    /// Event data for page events that passes on only the page's own event object.
    /// </summary>
    public class WebBrowserExEventArgs
    {
        private IHTMLEventObj _htmlEventObj;

        public WebBrowserExEventArgs(IHTMLEventObj htmlEventObj)
        {
            HtmlEventObj = htmlEventObj;
        }

        public IHTMLEventObj HtmlEventObj
        {
            get { return _htmlEventObj; }
            set { _htmlEventObj = value; }
        }
    }

    /// <summary>
    /// Key event data that also carries the page's event object. The constructor taking only
    /// keyData leaves HtmlEventObj null.
    /// </summary>
    public class WebBrowserExKeyEventArgs : KeyEventArgs
    {
        private IHTMLEventObj _htmlEventObj;

        public WebBrowserExKeyEventArgs(Keys keyData)
            : base(keyData)
        {
        }

        public WebBrowserExKeyEventArgs(Keys keyData, IHTMLEventObj htmlEventObj)
            : base(keyData)
        {
            HtmlEventObj = htmlEventObj;
        }

        public IHTMLEventObj HtmlEventObj
        {
            get { return _htmlEventObj; }
            set { _htmlEventObj = value; }
        }
    }

    /// <summary>
    /// Mouse event data that also carries the page's event object. The constructor without it
    /// leaves HtmlEventObj null.
    /// </summary>
    public class WebBrowserExMouseEventArgs : MouseEventArgs
    {
        private IHTMLEventObj _htmlEventObj;

        public WebBrowserExMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }

        public WebBrowserExMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta,
            IHTMLEventObj htmlEventObj)
            : base(button, clicks, x, y, delta)
        {
            HtmlEventObj = htmlEventObj;
        }

        public IHTMLEventObj HtmlEventObj
        {
            get { return _htmlEventObj; }
            set { _htmlEventObj = value; }
        }
    }
}
