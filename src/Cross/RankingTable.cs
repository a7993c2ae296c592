/*
 * Plain data holder for a ranking result: a Status array plus the status and eof flags, built
 * either empty or from rows given to the constructor.
 */
using UnityEngine;
using System;

namespace Cross
{
	/// <summary>
	/// Non-nullable mirror of the ranking row, with a publicId and a count in place of total.
	/// </summary>
	public class RankingTable
	{
		public Status[] list;
		public bool status;
		public bool eof;

		public RankingTable ()
		{
		}

		/// <summary>
		/// A call with no arguments binds to the parameterless constructor, so list stays null
		/// rather than becoming an empty array; passing an array stores that array itself.
		/// </summary>
		public RankingTable (params Status[] status)
		{
			this.list = status;
		}

		public class Status
		{
			public string generateId;
			public string publicId;
			public string countryCode;
			public string userName;
			public int score;
			public int daily;
			public int count;
			public int int01;
			public int int02;
			public int int03;
			public DateTime dateTime;
			
			public Status ()
			{

			}
			
			/// <summary>
			/// Copies each argument into the field of the same name.
			/// </summary>
			public Status (string generateId, string publicId, string countryCode, string userName, int score,
			               int daily, int count, int int01, int int02, int int03, DateTime dateTime)
			{
				this.generateId = generateId;
				this.publicId = publicId;
				this.countryCode = countryCode;
				this.userName = userName;
				this.score = score;
				this.daily = daily;
				this.count = count;
				this.int01 = int01;
				this.int02 = int02;
				this.int03 = int03;
				this.dateTime = dateTime;
			}
		}
	}
}
