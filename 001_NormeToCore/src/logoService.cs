/*
 * Fetches logo bytes by URL over HTTP and keeps successful downloads in an in-memory dictionary
 * keyed by the URL string, so repeated calls with the same URL skip the network.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class CashLogoService : ICashLogoService
	{
		private readonly HttpClient _client;
		private readonly Dictionary<string, byte[]> _cashLogosCache;

		public CashLogoService(HttpClientHandler httpClientHandler) 
		{
			// One client built on the supplied handler is shared by every GetLogo call.
			_client = new HttpClient(httpClientHandler);
			_cashLogosCache = new Dictionary<string, byte[]> ();
		}

		#region ICashLogoService implementation

		public async Task<byte[]> GetLogo(string logoUrl)
		{
			byte[] resultBytes;

			// first approach is DIY caching
			if (_cashLogosCache.TryGetValue(logoUrl, out resultBytes)) {
				return resultBytes;
			}

			// A non-success status yields null, which is returned but not cached, so the next call
			// for that URL requests it again.
			resultBytes = await Task.Run(async () =>
				{
					var seasonRequest = new HttpRequestMessage (HttpMethod.Get, logoUrl);

					var seasonLogoResponse = await _client.SendAsync (seasonRequest);
					HttpResponseMessage seasonLogoResult;
					byte[] data = null;
					if (seasonLogoResponse.IsSuccessStatusCode)
					{
						seasonLogoResult = seasonLogoResponse;
						data = await seasonLogoResult.Content.ReadAsByteArrayAsync();
					}

					return data;
				});

			if (resultBytes != null) {
				_cashLogosCache[logoUrl] = resultBytes;
			}

			return resultBytes;
		}

		#endregion
	}
}
