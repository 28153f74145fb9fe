namespace TweetyBackup.Web {
    using System;
    using System.Net;


    /// <summary>
    /// Resolves shortened URLs to the address they redirect to.
    /// </summary>
    public sealed class ShortURLResolver : BaseWebClass {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShortURLResolver"/> class.
        /// </summary>
        public ShortURLResolver() {}

        /// <summary>
        /// Resolves the URL.
        /// </summary>
        /// <param name="ShortenedURL">Shortened URL</param>.
        /// <returns>
        /// The real URL that the shortened on points to.
        /// </returns>
        public static string ResolveURL(string ShortenedURL) {
            try {
                HttpWebRequest req = WebRequest.Create(ShortenedURL) as HttpWebRequest;

                // Following redirects makes the response URI the final target rather than the
                // short link itself.
                req.AllowAutoRedirect = true;
                req.MaximumAutomaticRedirections = 10;

                // Only the response URI is read; the response is closed at once.
                using (WebResponse res = req.GetResponse()) {
                    return res.ResponseUri.AbsoluteUri;
                }
            } catch (Exception ex) {
                ex.ToString();
                // Any failure, including a malformed URL, falls back to the input unchanged, so
                // callers always get a usable string.
                return ShortenedURL;
            }
        }
    }
}
