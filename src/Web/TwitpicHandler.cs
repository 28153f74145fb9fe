/*
 * Downloads the full-size picture behind a twitpic link. The link is resolved through
 * ShortURLResolver, and its path and query are appended to the full-image base address. The image
 * is copied into a Bitmap, and any failure returns null.
 */
using System.Net;
using System.Drawing;
using System;
namespace TweetyBackup.Web {
    public sealed class TwitpicHandler : BaseWebClass {
        private const string TWITPICBASEURLFULLIMAGE = "http://twitpic.com/show/full";

        public TwitpicHandler() {
        }

        public static Image GetImageByTwitpicURL(string URL) {
            try {
                string resolvedurl = ShortURLResolver.ResolveURL(URL);

                string realurl = TWITPICBASEURLFULLIMAGE + new Uri(resolvedurl).PathAndQuery;

                WebRequest req = WebRequest.Create(realurl);

                // The picture is copied, so the response can be closed.
                using (WebResponse res = req.GetResponse())
                using (Image img = Image.FromStream(res.GetResponseStream())) {
                    return new Bitmap(img);
                }
            } catch (Exception ex) {
                ex.ToString();
                return null;
            }
        }
    }
}
