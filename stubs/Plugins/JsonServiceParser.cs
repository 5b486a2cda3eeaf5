// Stands in for the JSON web-service helper: a synchronous HTTP GET whose JSON reply is flattened into strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace JsonServiceParser
{
    public static class ServiceResult
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        /// <summary>GetData with a 100 s timeout.</summary>
        public static IDictionary<string, string> GetData(string url)
        {
            return GetData(url, 100000);
        }

        /// <summary>
        /// GETs <paramref name="url"/> and returns the JSON reply flattened: nested keys joined by ':'
        /// ("a:b", arrays by index "list:0"), numbers and booleans as their JSON text, null as "".
        /// A reply that is not JSON gives an empty dictionary. Throws WebException when the request fails,
        /// times out or the server answers with an error status.
        /// </summary>
        public static IDictionary<string, string> GetData(string url, int timeoutMs)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                throw new WebException("Invalid service URL: " + url, WebExceptionStatus.UnknownError);

            string body;
            using (CancellationTokenSource cts = new CancellationTokenSource(timeoutMs))
            {
                try
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri))
                    using (HttpResponseMessage response = client.Send(request, HttpCompletionOption.ResponseContentRead, cts.Token))
                    {
                        if (!response.IsSuccessStatusCode)
                            throw new WebException("The remote server returned an error: (" + (int)response.StatusCode + ") " + response.ReasonPhrase, WebExceptionStatus.ProtocolError);
                        using (StreamReader reader = new StreamReader(response.Content.ReadAsStream(cts.Token)))
                            body = reader.ReadToEnd();
                    }
                }
                catch (OperationCanceledException e)
                {
                    throw new WebException("The request timed out: " + url, e, WebExceptionStatus.Timeout, null);
                }
                catch (HttpRequestException e)
                {
                    throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null);
                }
                catch (IOException e)
                {
                    throw new WebException(e.Message, e, WebExceptionStatus.ReceiveFailure, null);
                }
            }

            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrWhiteSpace(body)) return result;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(body))
                    Flatten(doc.RootElement, string.Empty, result);
            }
            catch (JsonException)
            {
                Debug.LogWarning("ServiceResult: reply is not JSON: " + url);
                result.Clear();
            }
            return result;
        }

        static void Flatten(JsonElement e, string prefix, Dictionary<string, string> into)
        {
            string sep = prefix.Length == 0 ? string.Empty : prefix + ":";
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    foreach (JsonProperty p in e.EnumerateObject()) Flatten(p.Value, sep + p.Name, into);
                    break;
                case JsonValueKind.Array:
                    int i = 0;
                    foreach (JsonElement item in e.EnumerateArray()) Flatten(item, sep + i++, into);
                    break;
                case JsonValueKind.String:
                    into[prefix] = e.GetString();
                    break;
                case JsonValueKind.Null:
                    into[prefix] = string.Empty;
                    break;
                default:
                    into[prefix] = e.GetRawText();
                    break;
            }
        }
    }
}
