/*
 * Holds a shared string constant used as an extra-data key name.
 */
using UnityEngine;

namespace AppodealAds.Unity.Api{
	public class ExtraData {
		public static string APPSFLYER_ID = "appsflyer_id";
	}
}
