using System;
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;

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

    /// <summary>
    /// The start page browser of the main window, over the framework's WebBrowser. Navigate
    /// records the address and hands it to the browser engine; AppendHTML adds HTML to the text
    /// of the current document. DocumentComplete is raised when the engine has completed a
    /// document, or, where no engine runs (its ReadyState stays Uninitialized), once the
    /// document has been set and the calling code has returned.
    /// </summary>
    public class WebBrowserEx : WebBrowser
    {
        private bool _enableHtmlDocumentEventHandling;
        private BrowserOptions _options;
        private bool _xpThemed;
        /// <summary>
        /// The address of the last Navigate call, kept also where no engine takes it.
        /// </summary>
        private string _address;
        private string _documentText;
        private bool _completePending;

        public event EventHandler DocumentComplete;

        public WebBrowserEx()
        {
            _enableHtmlDocumentEventHandling = false;
            _options = BrowserOptions.None;
            _xpThemed = false;
            _address = string.Empty;
            _documentText = string.Empty;
            _completePending = false;
        }

        /// <summary>
        /// Whether the page's mouse and key events are passed on with WebBrowserExEventArgs.
        /// </summary>
        [DefaultValue(false)]
        public bool EnableHtmlDocumentEventHandling
        {
            get { return _enableHtmlDocumentEventHandling; }
            set { _enableHtmlDocumentEventHandling = value; }
        }

        [DefaultValue(BrowserOptions.None)]
        public BrowserOptions Options
        {
            get { return _options; }
            set { _options = value; }
        }

        [DefaultValue(false)]
        public bool XPThemed
        {
            get { return _xpThemed; }
            set { _xpThemed = value; }
        }

        public new void Navigate(string urlString)
        {
            _address = urlString;
            _documentText = string.Empty;
            base.Navigate(urlString);
            CompleteWithoutEngine();
        }

        /// <summary>
        /// Adds html at the end of the current document's text and shows the result.
        /// </summary>
        public void AppendHTML(string html)
        {
            string text = DocumentText;
            if (text == null || text.Length == 0)
            {
                // Without an engine the control keeps no document text of its own.
                text = _documentText;
            }
            _documentText = text + html;
            DocumentText = _documentText;
            CompleteWithoutEngine();
        }

        protected virtual void OnDocumentComplete(EventArgs e)
        {
            if (DocumentComplete != null)
            {
                DocumentComplete(this, e);
            }
        }

        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            _completePending = false;
            base.OnDocumentCompleted(e);
            OnDocumentComplete(EventArgs.Empty);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_completePending)
            {
                BeginInvoke(new MethodInvoker(CheckComplete));
            }
        }

        /// <summary>
        /// The check is posted, so a DocumentComplete handler that itself calls AppendHTML has
        /// returned before the next DocumentComplete is raised.
        /// </summary>
        private void CompleteWithoutEngine()
        {
            _completePending = true;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(CheckComplete));
            }
        }

        private void CheckComplete()
        {
            // An engine that took the document reports Loading, Interactive or Complete by now,
            // and raises DocumentComplete itself when it is done.
            if (_completePending && ReadyState == WebBrowserReadyState.Uninitialized)
            {
                _completePending = false;
                OnDocumentComplete(EventArgs.Empty);
            }
        }
    }
}
