/*
 * The result is itself a list of dictionaries from ushort keys to ParsingScenario. It is marked as
 * a data contract that adds an Exception member.
 */
using System;
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
	[System.Runtime.Serialization.DataContract]
	public class ResultParseMeaningObjects: List<Dictionary<ushort, ParsingScenario>>
	{
		[System.Runtime.Serialization.DataMember]
		public Exception Exception { get; set; }

		
	}
}
