/*
 * Wraps System.Text.Json serialization and deserialization in Task.Run so the work runs on the
 * thread pool; serializer exceptions surface when the returned task is awaited.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace Launcher.Core.Helpers
{
    public static class Json
    {
        public static async Task<T> ToObjectAsync<T>(string value)
        {
            return await Task.Run(() => JsonSerializer.Deserialize<T>(value));
        }

        public static async Task<string> StringifyAsync(object value)
        {
            return await Task.Run(() => JsonSerializer.Serialize(value));
        }
    }
}
