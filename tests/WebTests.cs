/*
 * Calls ShortURLResolver and TwitpicHandler in the test process against fixed short links and
 * checks each result. Each batch of calls repeats six times under a 30-second limit, so calls that
 * hold connections to the proxy show up as a timeout.
 */
using System;
using System.Threading.Tasks;
using TweetyBackup.Web;
using Xunit;

namespace TweetyBackup.Tests {
    // Needs the Twitter stand-in as http_proxy (test.sh).
    public class WebTests {
        // A response left open keeps one of the few connections to the proxy, so a later call waits for one.
        static async Task RunSixTimesWithin30Seconds(Action calls) {
            Task run = Task.Run(() => { for (int i = 0; i < 6; i++) calls(); });
            // WhenAny returns the run task only if it finishes before the 30-second delay, so
            // Assert.Same fails on a hang.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(30000)));
            // Awaiting the run again rethrows any assertion that failed inside the calls.
            await run;
        }

        [Fact]
        public async Task ResolveURLFollowsEveryShortLinkInOneProcess() {
            await RunSixTimesWithin30Seconds(() => {
                Assert.Equal("http://example.com/backups", ShortURLResolver.ResolveURL("http://t.co/a1"));
                Assert.Equal("http://twitpic.com/1abc", ShortURLResolver.ResolveURL("http://t.co/a2"));
                Assert.Equal("http://example.org/xml", ShortURLResolver.ResolveURL("http://bit.ly/b3"));
                Assert.Equal("http://example.net/tweets", ShortURLResolver.ResolveURL("http://t.co/a4"));
            });
            // A string that is not a URL comes back unchanged.
            Assert.Equal("not a url", ShortURLResolver.ResolveURL("not a url"));
        }

        [Fact]
        public async Task GetImageByTwitpicURLGivesThePictureOrNull() {
            await RunSixTimesWithin30Seconds(() => {
                // The short link resolves to a twitpic page, and the picture loaded from it is 4
                // by 3 pixels.
                using (System.Drawing.Image picture = TwitpicHandler.GetImageByTwitpicURL("http://t.co/a2")) {
                    Assert.Equal(4, picture.Width);
                    Assert.Equal(3, picture.Height);
                }
            });
            // A twitpic page without a picture gives null instead of throwing.
            Assert.Null(TwitpicHandler.GetImageByTwitpicURL("http://twitpic.com/nopicture"));
        }
    }
}
