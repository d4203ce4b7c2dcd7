/*
 * Dictionary built once from an array, with each value keyed by its own GetID(). An entry whose ID
 * equals the invalid ID, or repeats an earlier ID, is logged as an error and skipped, so the first
 * occurrence wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EL_IDMap<T_ID, T_VALUE>
			: Dictionary<T_ID, T_VALUE> where T_ID : IComparable where T_VALUE : EL_IDMapValue<T_ID>
{
    private readonly T_ID	mInvalidID;


	public EL_IDMap(T_VALUE[] iArray, T_ID iInvalidID)
	{

		mInvalidID	= iInvalidID;


		for (int i = 0; i < iArray.Length; i++)
		{

			T_ID id	= iArray[i].GetID();


			if (id.CompareTo(mInvalidID) == 0)
			{

				Debug.LogError(string.Format("EL_IDMap<{0}> : invalid id [{1}] = {2}", typeof(T_VALUE), i, id));
			}
			else if (ContainsKey(id))
			{

				Debug.LogError(string.Format("EL_IDMap<{0}> : overlap id [{1}] = {2}", typeof(T_VALUE), i, id));
			}
			else
			{

				Add(id, iArray[i]);
			}
		}
	}


	/// <summary>
	/// Returns default(T_VALUE) instead of throwing when the ID is absent.
	/// </summary>
	public T_VALUE Get(T_ID iID)
	{

		T_VALUE	lValue;


		if (!TryGetValue(iID, out lValue))
		{

			lValue	= default(T_VALUE);
		}


		return lValue;
	}
}
