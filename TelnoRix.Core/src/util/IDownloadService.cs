namespace TelnoRix.Core.util;

/**
 * Encapsulates a service that downloads stuff 
 * but without knowledge of the filesystem etc.
 */
public interface IDownloadService {
    Task Download(Uri from, Stream dest);
}
