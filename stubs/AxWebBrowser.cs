// A stand-in for the Internet Explorer control, which needs COM and so cannot run under Mono.
// It shows the text of the page file it is sent to, without the markup.
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class AxWebBrowser : TextBox
    {
        public AxWebBrowser()
        {
            Multiline = true;
            ReadOnly = true;
            TabStop = false;
        }

        public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            Text = File.Exists(url)
                ? WebUtility.HtmlDecode(Regex.Replace(File.ReadAllText(url), "<[^>]*>", "")).Trim()
                : "The page cannot be found: " + url;
        }
    }
}
