/*
 * Contract for fetching a date-dependent background image as base64 with its details.
 */
using System.Threading.Tasks;

namespace PelteTra.Components.POS.BackgroundImageService
{
    public interface IBackgroundImageService
    {
        public Task<BackgroundImageDetails> GetBackgroundImageBase64(System.DateTime dateTime);
    }
}
