/*
 * The pages' background: the image last downloaded through the background image service (Pixabay),
 * kept as bgimg.png in the launcher's program-data folder. The start-up worker downloads today's
 * image and writes it there; a failed download keeps the image there was. The brush is made when a
 * page's view model asks for it, on the UI thread, and made again after each new download.
 */
using System.IO.Abstractions;

using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

using PelteTra.Components.POS.BackgroundImageService;

namespace Launcher.Services;

public class BackgroundImageBrushProviderService : IBackgroundImageBrushProviderService
{
    private readonly IBackgroundImageService _backgroundImageService;
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<BackgroundImageBrushProviderService> _logger;
    private ImageBrush? _backgroundImageBrush;

    public BackgroundImageBrushProviderService(IBackgroundImageService backgroundImageService, IFileSystem fileSystem, ILogger<BackgroundImageBrushProviderService> logger)
    {
        _backgroundImageService = backgroundImageService;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <summary>
    /// With no downloaded image yet, the brush has no image and the page keeps its plain background.
    /// </summary>
    public ImageBrush GetBackgroundImageBrush()
    {
        if (_backgroundImageBrush == null)
        {
            _backgroundImageBrush = new ImageBrush { Stretch = Stretch.UniformToFill };
            if (LauncherConfigurationHandler.HasDownloadedBackgroundImage(_fileSystem))
            {
                _backgroundImageBrush.ImageSource = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.IgnoreImageCache,
                    UriSource = new Uri(LauncherConfigurationHandler.GetDownloadedBackgroundImagePath())
                };
            }
        }

        return _backgroundImageBrush;
    }

    /// <summary>
    /// Runs on the start-up worker's thread: it downloads and writes the image, and leaves the brush to
    /// the next view model that asks for it.
    /// </summary>
    public void SetNewBackgroundImageBrush()
    {
        try
        {
            var image = _backgroundImageService.GetBackgroundImageBase64(DateTime.Now).GetAwaiter().GetResult();
            LauncherConfigurationHandler.WriteBackgroundImage(_fileSystem, image.Base64Image);
            _backgroundImageBrush = null;
        }
        catch (Exception e)
        {
            _logger.LogError("No new background image: {message}", e.Message);
        }
    }
}
