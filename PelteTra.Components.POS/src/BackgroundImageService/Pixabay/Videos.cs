/*
 * Models a search entry's video block as four size variants that share width, height, byte size
 * and URL through one abstract base. Every property starts as an empty instance, so a response
 * without video data still leaves non-null objects to read.
 */
using System.Text.Json.Serialization;

namespace PelteTra.Components.POS.BackgroundImageService.Pixabay
{
    #region Formatting videos
    /// <summary>
    /// Shared shape of one rendition; Url defaults to an empty string rather than null.
    /// </summary>
    public abstract class VideoUrlDetails
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Size { get; set; }
        public string Url { get; set; } = "";

        protected VideoUrlDetails()
        {
        }
    }

    public class Large : VideoUrlDetails
    {
        public Large()
        {
        }


    }
    public class Medium : VideoUrlDetails
    {
        public Medium()
        {
        }



    }

    public class Small : VideoUrlDetails
    {
        public Small()
        {
        }


    }
    public class Tiny : VideoUrlDetails
    {
        public Tiny()
        {
        }


    }

    public class Videos
    {
        #region Properties
        [JsonPropertyName("large")]
        public Large Large
        {
            get; set;
        } = new Large();

        [JsonPropertyName("medium")]
        public Medium Medium
        {
            get; set;
        } = new Medium();

        [JsonPropertyName("small")]
        public Small Small
        {
            get; set;
        } = new Small();

        [JsonPropertyName("tiny")]
        public Tiny Tiny
        {
            get; set;
        } = new Tiny();
        #endregion
    }

    #endregion
}
