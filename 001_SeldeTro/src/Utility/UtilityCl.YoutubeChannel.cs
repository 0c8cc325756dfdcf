/*
 * Looks up the display name of the channel that published a YouTube video, keyed by the video URL.
 * A hit in the shared dictionary staticClassApplication.diChannelName returns at once; a miss
 * queries YouTube's oEmbed endpoint and reads author_name from the JSON reply. A non-empty name is
 * stored in that dictionary and SaveChannelData is called, so later calls for the same URL skip
 * the network. Caught failures yield an empty string instead of an exception.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace SeldeTro.Utility;

public static partial class UtilityCl
{
    public static async Task<string> GetYoutubeChannelIdAsync(string videoUrl)
    {
        // A null or empty URL returns empty without touching the cache or the network.
        if (string.IsNullOrEmpty(videoUrl))
        {
            return string.Empty;
        }

        // The key is the exact URL string, so the same video written in another URL form misses
        // and triggers a new request.
        if (staticClassApplication.diChannelName.TryGetValue(videoUrl, out string cachedName))
        {
            if (staticClassApplication.DebugOn)
            {
                UtilityCl.logger.Debug($"Channel name taken from cache: {cachedName}");
            }
            return cachedName;
        }

        try
        {
            using (HttpClient httpClient = new HttpClient())
            {
                // The video URL is escaped because it travels as a query parameter inside another
                // URL.
                string requestUrl = $"https://www.youtube.com/oembed?url={Uri.EscapeDataString(videoUrl)}&format=json";
                string json = await httpClient.GetStringAsync(requestUrl);
                if (string.IsNullOrEmpty(json))
                {
                    if (staticClassApplication.DebugOn)
                    {
                        UtilityCl.logger.Debug($"Empty response for video: {videoUrl}");
                    }
                }
                else
                {
                    using (JsonDocument document = JsonDocument.Parse(json, default(JsonDocumentOptions)))
                    {
                        JsonElement root = document.RootElement;
                        if (root.TryGetProperty("author_name", out JsonElement nameElement))
                        {
                            string channelName = nameElement.GetString();
                            // A missing or empty name is not cached, so the next call for this URL
                            // retries the request.
                            if (string.IsNullOrEmpty(channelName))
                            {
                                if (staticClassApplication.DebugOn)
                                {
                                    UtilityCl.logger.Debug($"No channel name in response for video: {videoUrl}");
                                }
                            }
                            else
                            {
                                // Only successful lookups reach the cache and the save call.
                                staticClassApplication.diChannelName[videoUrl] = channelName;
                                UtilityCl.SaveChannelData();
                                return channelName;
                            }
                        }
                    }
                }
            }
        }
        catch (HttpRequestException ex)
        {
            if (staticClassApplication.DebugOn)
            {
                UtilityCl.logger.Debug($"HTTP request failed: {ex.Message}");
            }
        }
        catch (JsonException ex)
        {
            if (staticClassApplication.DebugOn)
            {
                UtilityCl.logger.Debug($"JSON parsing failed: {ex.Message}");
            }
        }
        catch (TimeoutException ex)
        {
            if (staticClassApplication.DebugOn)
            {
                UtilityCl.logger.Debug($"Request timed out: {ex.Message}");
            }
        }
        catch (Exception ex)
        {
            if (staticClassApplication.DebugOn)
            {
                UtilityCl.logger.Debug($"Getting channel name failed: {ex.Message}");
            }
        }

        // Reached after any caught exception, empty reply or absent author_name.
        return string.Empty;
    }
}
