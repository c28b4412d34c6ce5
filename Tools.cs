/*
 * Random helpers that build a new System.Random on each call, seeded from the current tick count.
 */
using UnityEngine;

public static class Tools
{
	/// <summary>
	/// 生成 大于等于min小于等于max之间的随机整数
	/// </summary>
	public static int getRandomInt(int min, int max)
	{
		long tick = System.DateTime.Now.Ticks;
		// The seed ORs the low and high 32 bits of the tick count into one int.
		System.Random random = new System.Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
		int iResult = random.Next(min, max + 1); // 左闭右开  要正确表示范围需要末端加1
		return iResult;
	}
	public static int getRandomIntWithWeightTable(int[] table)
	{
		// sum is the total weight. A value drawn from 1 to sum is then compared with the running
		// totals to pick an index.
		int sum = 0, cumulative = 0;
		for (int i = 0; i < table.Length; i++)
		{
			sum = sum + table[i];
		}
		long tick = System.DateTime.Now.Ticks;
		System.Random random = new System.Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
		int iResult = random.Next(1, sum + 1);
		for (int i = 0; i < table.Length; i++)
		{
			cumulative = cumulative + table[i];
			if (iResult < cumulative)
			{
				return i;
			}
		}

		return 0;
	}
}
