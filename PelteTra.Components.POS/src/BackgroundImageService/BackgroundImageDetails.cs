/*
 * Data holder for one background image, including its content as a Base64 string. Every property
 * defaults to empty or zero.
 */
namespace PelteTra.Components.POS.BackgroundImageService
{
    public class BackgroundImageDetails
    {
        public string Url { get; set; } = "";
        public string Type { get; set; } = "";
        public int Comments { get; set; } = 0;
        public string Tags { get; set; } = "";
        public string Base64Image { get; set; } = "";
    }
}
