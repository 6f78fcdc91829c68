/*
 * Pixabay error types. Each derives directly from Exception, so catching PixabayException does not
 * catch the no-result or image-load exceptions.
 */
using System;

namespace PelteTra.Components.POS.BackgroundImageService.Pixabay
{
    public class PixabayException : Exception
    {
        public PixabayException() : base()
        {
        }
    }
    public class PixabayNoResultException : Exception
    {
        public PixabayNoResultException() : base()
        {
        }
    }
    public class PixabayImageLoadException : Exception
    {
        public PixabayImageLoadException() : base()
        {
        }
    }
}
