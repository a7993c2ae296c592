/*
 * JSON shape of a ranking reply, read by GetJson<Ranking> in RankingService; the numeric fields
 * are nullable, so a missing value reads as null.
 */
using UnityEngine;
using System;

namespace Cross.WebService
{
	[Serializable]
	public class Ranking : UtilityJsonObject
	{
		public Status[] list; 

		public class Status
		{
			public string generateId;
			public string countryCode;
			public string userName;
			public int? score;
			public int? daily;
			public int? total;
			public int? int01;
			public int? int02;
			public int? int03;

			public DateTime updateDatetime;

		}
	}
}
