/*
 * Describes one entry in the photo service's JSON search response. The three attributed properties
 * map their exact JSON names, and the rest depend on the naming policy the reader is given. The
 * image service reads only Tags, Comments and LargeImageURL from it.
 */
using System.Text.Json.Serialization;

namespace PelteTra.Components.POS.BackgroundImageService.Pixabay
{
    public class Hit
    {
        public int Id { get; set; }
        public int Duration { get; set; }
        public int Views { get; set; }
        public int Downloads { get; set; }
        public int Likes { get; set; }
        public int Comments { get; set; }
        public int User_id { get; set; }
        public string PageURL { get; set; } = "";
        public string Type { get; set; } = "";
        public string Tags { get; set; } = "";
        public string Picture_id { get; set; } = "";
        public Videos Videos { get; set; } = new Videos();
        [JsonPropertyName("user")]
        public string  User { get; set; } = "";

        [JsonPropertyName("userImageURL")]
        public string UserImageURL { get; set; } = "";

        [JsonPropertyName("largeImageURL")]
        public string LargeImageURL { get; set; } = "";

        public Hit()
        {
        }
    }
}
