using UnityEngine;

public static class Tools
{
	/// <summary>
	/// 生成 大于等于min小于等于max之间的随机整数
	/// </summary>
	public static int getRandomInt(int min, int max)
	{
		long tick = System.DateTime.Now.Ticks;
		// The seed folds the high and low 32 bits of the tick count, so calls within the same tick
		// get the same sequence.
		System.Random ro = new System.Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
		// With (1, 6) this returns 1 to 6.
		int iResult = ro.Next(min, max + 1); // 左闭右开  要正确表示范围需要末端加1
		return iResult;
	}
	public static int getRandomIntWithPerhapstable(int[] table)
	{
		int sum = 0, onestep = 0;
		for (int i = 0; i < table.Length; i++)
		{
			sum = sum + table[i];
		}
		long tick = System.DateTime.Now.Ticks;
		System.Random ro = new System.Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
		// iResult runs from 1 to sum.
		int iResult = ro.Next(1, sum + 1);
		for (int i = 0; i < table.Length; i++)
		{
			onestep = onestep + table[i];
			if (iResult < onestep)
			{
				return i;
			}
		}

		return 0;
	}
}
