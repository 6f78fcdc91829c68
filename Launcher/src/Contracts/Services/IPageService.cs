/*
 * Resolves a page type from a string navigation key.
 */
namespace Launcher.Contracts.Services;

public interface IPageService
{
    Type GetPageType(string key);
}
