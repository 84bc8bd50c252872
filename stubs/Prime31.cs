// Stand-in for Prime31's Utils, which can't be had here: logObject logs each entry it is given.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable entries = obj as IEnumerable;
			if(entries == null || obj is string)
			{
				Debug.Log(obj);
				return;
			}
			foreach(object entry in entries)
			{
				Debug.Log(entry);
			}
		}
	}
}
