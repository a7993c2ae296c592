using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using UnityEngine;

namespace Cross
{
	/// <summary>
	/// フォームを送信し、JSONの返答を受け取るリクエスト
	/// </summary>
	public class JsonOperation
	{
		/// <summary>
		/// One client for every request, as HttpClient is meant to be shared.
		/// </summary>
		private static readonly HttpClient client = new HttpClient();

		private readonly string url;
		private readonly Action<JsonOperation> success;
		private readonly Action<JsonOperation> failure;
		private readonly Action<JsonOperation> @finally;
		private readonly object[] pairs;

		/// <summary>
		/// 返答の本文; null unless the server answered with a 2xx status.
		/// </summary>
		private string text;

		internal JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, object[] pairs)
		{
			this.url = url;
			this.success = success;
			this.failure = failure;
			this.@finally = @finally;
			this.pairs = pairs;
		}

		/// <summary>
		/// Posts the form and waits for the answer, then calls success or failure, then finally.
		/// </summary>
		public void Start()
		{
			text = null;
			try
			{
				using(HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
				{
					request.Content = new FormUrlEncodedContent(Form());
					using(HttpResponseMessage response = client.Send(request))
					{
						if(response.IsSuccessStatusCode)
						{
							using(StreamReader reader = new StreamReader(response.Content.ReadAsStream()))
							{
								text = reader.ReadToEnd();
							}
						}
						else
						{
							Debug.LogError(url + " : " + (int)response.StatusCode);
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.LogError(url + " : " + e.Message);
			}

			if(text != null)
			{
				if(success != null)
				{
					success(this);
				}
			}
			else
			{
				if(failure != null)
				{
					failure(this);
				}
			}

			if(@finally != null)
			{
				@finally(this);
			}
		}

		/// <summary>
		/// The answer read as T; null (default) when there is no answer or it is not JSON of T.
		/// </summary>
		public T GetJson<T>()
		{
			if(string.IsNullOrEmpty(text)) return default(T);

			try
			{
				return JsonConvert.DeserializeObject<T>(text);
			}
			catch(JsonException e)
			{
				Debug.LogError(url + " : " + e.Message);
				return default(T);
			}
		}

		/// <summary>
		/// Pairs with a null value are left out; a date is sent as yyyy-MM-dd.
		/// </summary>
		List<KeyValuePair<string, string>> Form()
		{
			List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
			if(pairs == null) return form;

			for(int i = 0; i + 1 < pairs.Length; i += 2)
			{
				object value = pairs[i + 1];
				if(pairs[i] == null || value == null) continue;

				string s = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : value.ToString();
				form.Add(new KeyValuePair<string, string>(pairs[i].ToString(), s));
			}
			return form;
		}
	}
}
