/*
 * Sorts in place with recursive quicksort over the inclusive range from left to right, either
 * generically by IComparable or for Components by object name. Each partition takes the element at
 * left as the pivot and fills holes alternately from the right and left ends. It returns the
 * pivot's final index so each side can then be sorted separately.
 */
using UnityEngine;
using System;

public static class Utility{
	public static void QuickSort<T>(T[] array,int left  ,int right)where T: IComparable{
		if (left < right) {
			int  middle=GetMiddleFroQuickSort(array,left,right);
			QuickSort(array,left,middle-1);
			QuickSort(array,middle+1,right);
		}
	}

	private static  int GetMiddleFroQuickSort<T>(T[] array,int left  ,int right)where T: IComparable{
		T firstValue=array[left];
		while (left<right) {
			while(left<right &&firstValue.CompareTo(array[right])<0){
				right--;
			}
			if(left<right){
				array[left]=array[right];
				left++;
			} 
			while(left<right && firstValue.CompareTo(array[left])>0){
				left++;
			}
			if(left<right){
				array[right]=array[left];
				right--;
			}
			// Writing the pivot into the current hole keeps every element present in the array,
			// and when left meets right this slot is the pivot's final place.
			array[left]=firstValue;
		}
		return left;
	}

	public static void QuickSortComponent(Component[] array,int left  ,int right){
		if (left < right) {
			int  middle=GetMiddleForQuickSortForComponent(array,left,right);
			QuickSortComponent (array,left,middle-1);
			QuickSortComponent(array,middle+1,right);
		}
	}

	private static  int GetMiddleForQuickSortForComponent(Component[] array,int left  ,int right){
		Component firstValue=array[left];
		while (left<right) {
						while (left < right && firstValue.name.CompareTo (array [right].name) < 0) {
								right--;
						}
						if (left < right) {
								array [left] = array [right];
								left++;
						} 
						while (left < right && firstValue.name.CompareTo (array [left].name) > 0) {
								left++;
						}
						if (left < right) {
								array [right] = array [left];
								right--;
						}
						array [left] = firstValue;
				}
		return left;
	}
}
