// Stand-in for the TextPic text extension: a Text whose <a href=name>shown text</a> links can be
// tapped; a tap on a link invokes onHrefClick with the link's name.
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : Text
    {
        public UnityEvent<string> onHrefClick = new UnityEvent<string> ();

        // Host's part: a tap where the link showing this text stands.
        public void Tap (string shown)
        {
            foreach (Match link in Regex.Matches (text, "<a href=\"?([^\">]*)\"?>(.*?)</a>"))
                if (link.Groups[2].Value == shown)
                    onHrefClick.Invoke (link.Groups[1].Value);
        }
    }
}
