using System.Text.Json;
using System.Text.Json.Serialization;

namespace Stoercode.Services;

/// <summary>
///     Json service that is responsible for serializing and deserializing json strings
/// </summary>
public static class JsonService
{
    private static readonly JsonSerializerOptions _options = new()
    {
        PropertyNameCaseInsensitive = true,
        WriteIndented = false
    };

    /// <summary>
    ///     Deserializes the json string into an object of type T
    /// </summary>
    public static T Deserialize<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, _options)
               ?? throw new InvalidOperationException("Deserialization returned null.");
    }

    /// <summary>
    ///     Serializes the object of type T into a json string
    /// </summary>
    public static string Serialize<T>(T obj)
    {
        return JsonSerializer.Serialize(obj, _options);
    }

    /// <summary>
    ///     Deserializes the json string into an object of type T or returns a default value
    /// </summary>
    public static T? DeserializeOrDefault<T>(string json, T? defaultValue = null)
        where T : class
    {
        try
        {
            return JsonSerializer.Deserialize<T>(json, _options) ?? defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }
}
