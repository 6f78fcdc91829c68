/*
 * Result of an image query: the returned hits plus two total counts. Hits starts as an empty list,
 * not null.
 */
namespace PelteTra.Components.POS.BackgroundImageService.Pixabay
{
    public class ImagesQueryResult
    {
        public List<Hit> Hits { get; set; } = new List<Hit>();
        public int Total { get; set; }
        public int TotalHits { get; set; }
    }
}
