// Stands in for the Twitterizer library, which no registry serves: only the members TweetyBackup
// calls. UserTimeline fetches the user timeline of the Twitter REST API (v1) and reads its JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Newtonsoft.Json.Linq;
using Twitterizer.Entities;

namespace Twitterizer {
    /// <summary>
    /// Both tests call the program in another process, which reads the timeline through this class;
    /// a failed request, such as a 404, leaves here as a WebException, whereas Twitterizer catches
    /// it and reports it in the response's Result.
    /// </summary>
    public class UserTimelineOptions {
        public string ScreenName;
        public decimal SinceStatusId;
    }

    public class TwitterResponse<T> {
        public T ResponseObject;
    }

    public class TwitterStatus {
        public decimal Id;
        public string Text;
        public DateTime CreatedDate;
        public List<TwitterEntity> Entities = new List<TwitterEntity>();
    }

    public static class TwitterTimeline {
        public static TwitterResponse<List<TwitterStatus>> UserTimeline(UserTimelineOptions Options) {
            string url = "http://api.twitter.com/1/statuses/user_timeline.json?screen_name=" + Uri.EscapeDataString(Options.ScreenName) + "&include_entities=true";
            if (Options.SinceStatusId > 0) {
                url += "&since_id=" + Options.SinceStatusId.ToString(CultureInfo.InvariantCulture);
            }

            string json;
            using (WebClient client = new WebClient()) {
                json = client.DownloadString(url);
            }

            TwitterResponse<List<TwitterStatus>> returnvar = new TwitterResponse<List<TwitterStatus>> { ResponseObject = new List<TwitterStatus>() };
            foreach (JObject jsonStatus in JArray.Parse(json)) {
                TwitterStatus status = new TwitterStatus {
                    Id = (decimal)jsonStatus["id"],
                    Text = (string)jsonStatus["text"],
                    CreatedDate = DateTime.ParseExact((string)jsonStatus["created_at"], "ddd MMM dd HH:mm:ss zzz yyyy", CultureInfo.InvariantCulture)
                };
                // Only URL and hashtag entities are built here, unlike Twitterizer, which also
                // builds mention entities.
                foreach (JToken jsonUrl in jsonStatus.SelectTokens("entities.urls[*].url")) {
                    status.Entities.Add(new TwitterUrlEntity { Url = (string)jsonUrl });
                }
                foreach (JToken jsonText in jsonStatus.SelectTokens("entities.hashtags[*].text")) {
                    status.Entities.Add(new TwitterHashTagEntity { Text = (string)jsonText });
                }
                returnvar.ResponseObject.Add(status);
            }
            return returnvar;
        }
    }
}

namespace Twitterizer.Entities {
    public abstract class TwitterEntity {
    }

    public class TwitterUrlEntity : TwitterEntity {
        public string Url;
    }

    public class TwitterHashTagEntity : TwitterEntity {
        public string Text;
    }
}
