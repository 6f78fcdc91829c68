/*
 * Builds a photo search request from configuration and the given date, fetches the result list,
 * keeps the hits that carry no excluded tag, picks one at random and downloads it as base64. Each
 * setting property calls the helper afresh on every access. PopulatePixabayRequestParameters feeds
 * PixabayHttpClient. Its list call must return before the chosen hit's LargeImageURL is fetched by
 * its second call. PixabayParameters collects the query pairs and renders them URL-encoded.
 */
using Microsoft.Extensions.Configuration;
using PelteTra.Components.POS.Helpers;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text.Json;
using System.Web;
using PelteTra.Components.POS.ExtensionMethods;

namespace PelteTra.Components.POS.BackgroundImageService.Pixabay
{
    public class PixabayBackGroundImageService : IBackgroundImageService
    {
        private readonly ConfigurationSettingHelper settings;

        public PixabayBackGroundImageService(IConfiguration configuration)
        {
            settings = new(configuration);
        }
        /// <summary>
        /// The API key is read through the encrypted-setting accessor, and its fallback is likewise
        /// in encrypted form.
        /// </summary>
        private string PixabayKey => settings.GetEncryptedSetting("PixabayApiKey", PixabayDefaultSettings.DefaultEncryptedApiKey);
        private string Category => settings.GetSetting("PixabayCategory", PixabayDefaultSettings.Category);
        private string Query => settings.GetSetting("PixabayQuery", "");
        private string MinWidth => settings.GetSetting("PixabayMinWidth", PixabayDefaultSettings.MinWidth);
        private string PageSize => settings.GetSetting("PixabayPageSize", PixabayDefaultSettings.PageSize);
        private string Url => settings.GetSetting("PixabayUrl", PixabayDefaultSettings.HostUrl);
        private string ExcludedTagsCommaSeparated => settings.GetSetting("PixabayExcludedTags", PixabayDefaultSettings.ExcludedTags);

        /// <summary>
        /// Fixed filters are always sent. Category and q are sent only when they have a value, so
        /// an empty configured category searches across all categories.
        /// </summary>
        public PixabayParameters PopulatePixabayRequestParameters(DateTime dateTime)
        {
            var parameters = new PixabayParameters();
            parameters.Add("key", PixabayKey);
            parameters.Add("image_type", "photo");
            parameters.Add("orientation", "horizontal");

            if (!string.IsNullOrEmpty(Category))
            {
                parameters.Add("category", Category);
            }

            parameters.Add("min_width", MinWidth);
            parameters.Add("editors_choice", "true");
            parameters.Add("safesearch", "true");
            // The Christmas window runs from 24 December to 4 January inclusive. For example, 3
            // January gives q=christmas and 24 December does too, but 23 December falls through to
            // the normal branch. Here per_page is fixed at 25 and the configured page size is
            // ignored.
            if (((dateTime.Month == 12) && dateTime.Day >= 24) || ((dateTime.Month == 1) && dateTime.Day <= 4))
            {
                parameters.Add("q", "christmas");
                parameters.Add("per_page", "25");

            }
            else
            {
                // The comparison is exact and case-sensitive, so the season query is used only for
                // the lowercase value "nature". For any other category the configured Query is
                // sent, or no q at all.
                if (Category == "nature")
                {
                    parameters.Add("q", GetSeasonParameterValue(dateTime));
                }
                else
                {
                    if (!string.IsNullOrEmpty(Query))
                    {
                        parameters.Add("q", Query);
                    }
                }
                parameters.Add("per_page", PageSize);
            }

            return parameters;
        }
        /// <summary>
        /// Seasons change on the 21st of March, June, September and December, and whole months in
        /// between map directly. For example, 20 June gives spring and 21 June gives summer, 5
        /// February gives winter, and 22 December gives winter.
        /// </summary>
        public static string GetSeasonParameterValue(DateTime dateTime)
        {
            int month = dateTime.Month;
            int day = dateTime.Day;

            // Define season start and end dates
            if ((month > 3) && (month < 6))
                return "spring";
            if ((month > 6) && (month < 9))
                return "summer";
            if ((month > 9) && (month < 12))
                return "fall";

            if ((month >= 1) && (month < 3))
                return "winter";

            if (month == 3)
                if (day >= 21)
                {
                    return "spring";
                }
                else return "winter";
            if (month == 6)
                if (day >= 21)
                {
                    return "summer";
                }
                else return "spring";
            if (month == 9)
                if (day >= 21)
                {
                    return "fall";
                }
                else return "summer";
            if (month == 12)
                if (day >= 21)
                {
                    return "winter";
                }
                else return "fall";
            return "";
        }



        /// <summary>
        /// The request is built once from dateTime and shared by both HTTP calls. Type reports the
        /// configured category even when the Christmas query replaced the normal search, and Url
        /// repeats the address that was downloaded.
        /// </summary>
        public async Task<BackgroundImageDetails> GetBackgroundImageBase64(DateTime dateTime)
        {
            var httpClient = new PixabayHttpClient(Url, PopulatePixabayRequestParameters(dateTime));
            ImagesQueryResult imagesQueryResult = await httpClient.GetImagesQueryResult();
            Hit imageHit = GetRandomImageHit(imagesQueryResult);
            string imageUrl = imageHit.LargeImageURL;
            string base64Format = await httpClient.GetImage(imageUrl);
            return new BackgroundImageDetails()
            {
                Base64Image = base64Format,
                Comments = imageHit.Comments,
                Tags = imageHit.Tags,
                Type = Category,
                Url = imageHit.LargeImageURL
            };
        }
        private Hit GetRandomImageHit(ImagesQueryResult imagesQueryResult)
        {
            var imagesQueryResultFiltered = FilterImagesQueryResult(imagesQueryResult);
            return GetRandomImageHit(imagesQueryResultFiltered);
        }

        /// <summary>
        /// With no excluded tags, the response's own Hits list is returned unchanged. Otherwise a
        /// new list is built from the hits whose Tags match none of the excluded entries. If every
        /// hit is excluded, the empty list created at the start is returned.
        /// </summary>
        private List<Hit> FilterImagesQueryResult(ImagesQueryResult imagesQueryResult)
        {
            var imagesQueryResultFiltered = new List<Hit>();
            if (string.IsNullOrEmpty(ExcludedTagsCommaSeparated))
            {
                imagesQueryResultFiltered = imagesQueryResult.Hits;
            }
            else

            {
                // Split trims each entry and drops blanks, so "couple,love" and "person, people,,"
                // both yield clean words, for example "person" and "people".
                string[] excludedTagsList = ExcludedTagsCommaSeparated.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var queryResultFiltered = imagesQueryResult.Hits.Where(h => !h.Tags.IncludedTag(excludedTagsList)).ToList();
                if (queryResultFiltered?.Count > 0)
                {
                    imagesQueryResultFiltered = queryResultFiltered;
                }

            }
            return imagesQueryResultFiltered;
        }

        /// <summary>
        /// Random.Next(Count) yields an index from 0 to Count-1, so with 25 hits the index runs
        /// from 0 to 24. With no hits left there is no image: PixabayNoResultException.
        /// </summary>
        private static Hit GetRandomImageHit(List<Hit> imagesQueryResultFiltered)
        {
            if (imagesQueryResultFiltered.Count == 0)
            {
                throw new PixabayNoResultException();
            }
            var random = new Random();
            int randomIndex = random.Next(imagesQueryResultFiltered.Count);
            return imagesQueryResultFiltered[randomIndex];
        }
    }
    /// <summary>
    /// Fallback values passed to the settings reads. MinWidth and PageSize are strings because they
    /// go straight into the query.
    /// </summary>
    public class PixabayDefaultSettings
    {
        public const String HostUrl = "https://pixabay.com/api";
        public const String DefaultEncryptedApiKey = "<ENCRYPTED_PIXABAY_API_KEY>";
        public const String Category = "nature";
        public const String MinWidth = "1920";
        public const String PageSize = "100";
        public const String ExcludedTags = "person, people, child, kid, man, woman, girl, boy, family, grandparents, mum, dad, male, female, model, couple,love, romance, little boy, little girl, texture, fence, city, horse, coloring page, line art, art, fisherman, dock,palm, hand, hands, village, black and white, road, lady, pollution, garbage, lgbt, lovers, baby, surfing, surfer,young woman, young man, highway, traveler, white horse, old man, old woman, alien, spirit, nightmare, angel, fantasy,portrait, boys, girls, kids, womens day, childhood, fashion, women, friends, sibling, siblings, brother, brothers, sister, sisters, children";
    }

    #region HTTP Clients 
    /// <summary>
    /// Holds the base URL and the prepared parameters for one request. Only GetImagesQueryResult
    /// uses them, and GetImage fetches whatever absolute URL it is given.
    /// </summary>
    internal class PixabayHttpClient
    {

        private readonly String _url = String.Empty;
        private readonly PixabayParameters _parameters;
        public PixabayHttpClient(String url, PixabayParameters parameters)
        {
            _url = url;
            _parameters = parameters;
        }
        public async Task<ImagesQueryResult?> GetImagesQueryResult()
        {
            ImagesQueryResult? imagesQueryResult = null;
            using var client = new HttpClient();
            client.BaseAddress = new Uri(_url);
            client.Timeout = TimeSpan.FromSeconds(5); // timeouts if there is no response in 5 sec.

            String queryParameters = _parameters.GetQuery();
            using var response = await client.GetAsync("/api/?" + queryParameters);
            if (HttpClientHelper.IsValidResponse("Get images list", response))
            {
                imagesQueryResult = HttpClientHelper.ReadResponse<ImagesQueryResult>("images", response, JsonNamingPolicy.CamelCase);
            }

            // An invalid response and an unreadable body both leave the result null and end in
            // PixabayNoResultException, so callers never get a null list.
            if (imagesQueryResult == null)
            {
                throw new PixabayNoResultException();
            }
            return imagesQueryResult;
        }

        public async Task<string?> GetImage(string imageUrl)
        {
            using var client = new HttpClient();
            // This client keeps the default 100-second timeout, unlike the 5-second list call.
            // GetByteArrayAsync throws on a non-success status.
            byte[] imageBytes = await client.GetByteArrayAsync(imageUrl);
            if (imageBytes == null)
            {
                throw new PixabayImageLoadException();
            }

            return Convert.ToBase64String(imageBytes);
        }
    }
    #endregion
    #region Http helper helper
    /// <summary>
    /// Wraps the collection returned by ParseQueryString, whose ToString URL-encodes the pairs. For
    /// example, key=a and q=a b render as "key=a&amp;q=a+b".
    /// </summary>
    public class PixabayParameters
    {
        private readonly System.Collections.Specialized.NameValueCollection parameters;
        public PixabayParameters()
        {
            parameters = HttpUtility.ParseQueryString(string.Empty);
        }

        public void Add(string key, string value)
        {
            // The indexer replaces any earlier value for the same key instead of adding a second
            // one.
            parameters[key] = value;
        }

        public string GetQuery()
        {
            return parameters.ToString() ?? "";
        }

        /// <summary>
        /// Exposes the live collection, so changes made through it appear in GetQuery.
        /// </summary>
        public System.Collections.Specialized.NameValueCollection Collection
        {
            get
            {
                return parameters;
            }
        }
    }
    #endregion
}
