/*
 * Grows or shrinks an array by one element through a ref parameter, building a new array each time
 * and replacing the caller's reference. The adding overloads all end in the one taking the element
 * itself, which also turns a null array into a one-element array.
 */
using UnityEngine;

public static class ArrayHelper
{
	public static T AddArrayElement<T>(ref T[] array, object obj)
	{
		return AddArrayElement(ref array, (T)obj);
	}

	public static T AddArrayElement<T>(ref T[] array) where T : new()
	{
		return AddArrayElement(ref array, new T());
	}

	public static T AddArrayElement<T>(ref T[] array, T elToAdd)
	{
		if (array == null)
		{
			array = new T[1];
			array[0] = elToAdd;
			return elToAdd;
		}
		T[] newArray = new T[array.Length + 1];
		array.CopyTo(newArray, 0);
		newArray[array.Length] = elToAdd;
		array = newArray;
		return elToAdd;
	}

	public static void DeleteArrayElement<T>(ref T[] array, int index)
	{
		// Out-of-range indexes only log a warning and leave the array as it was.
		if (index >= array.Length || index < 0)
		{
			Logger.LogWarning("invalid index in DeleteArrayElement: " + index, LogLevel.Warning, "NONE");
		}
		else
		{
			T[] newArray = new T[array.Length - 1];
			for (int i = 0; i < index; i++)
			{
				newArray[i] = array[i];
			}
			for (int i = index + 1; i < array.Length; i++)
			{
				newArray[i - 1] = array[i];
			}
			array = newArray;
		}
	}
}
