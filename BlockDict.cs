/*
 * Stores the block shapes as lists of cell offsets around an anchor cell and picks shape names at
 * random, uniformly or by weight.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BlockDict
{
    private static string[] nameA = { "A", "B", "C", "D", "E" };
    private static string[] nameB ={ "01", "02", "03", "04", "05" ,"06" , "07", "08","09","10"};

    /// <summary>
    /// These seventeen names line up by position with the seventeen weights of table 1, so a change
    /// to one list needs the same change to the other.
    /// </summary>
    private static string[] blocknames ={  "A1","B1","B2","C1","C2","D1","D2","E1","E2","E3","E4","F1","F2","F3","F4","G1","G2"   };

    //概率表
    private static Dictionary<int, int[]> weightTables = new Dictionary<int, int[]>( ){
        { 1,new int[]{100,160,160,100,100,60,60,200,200,200,200,100,100,100,100,40,70} }
    };

    /// <summary>
    /// Hundreds give a row step and the rest a cell step: -1 and 1 are row neighbours, and -106 and
    /// 106 are the cells one row above and below, which assumes six cells per row.
    /// </summary>
    private static Dictionary<string, int[]> blockdict = new Dictionary<string, int[]>(){
            { "A1",new int[] {0} },
            { "B1",new int[] {-1,0} },
            { "B2",new int[] {-106,0} },
            { "C1",new int[] {-1,0,1} },
            { "C2",new int[] {-106,0,106} },
            { "D1",new int[] {-2,-1,0,1,2} },
            { "D2",new int[] {-212,-106,0,106,212} },
            { "E1",new int[] {-1,0,106} },
            { "E2",new int[] {1,0,106} },
            { "E3",new int[] {-106,0,1} },
            { "E4",new int[] {-106,0,-1} },
            { "F1",new int[] {-2,-1,0,106,212} },
            { "F2",new int[] {2,1,0,106,212} },
            { "F3",new int[] {-212,-106,0,1,2} },
            { "F4",new int[] {-212,-106,0,-1,-2} },
            { "G1",new int[] {-106,-1,0,1,106} },
            { "G2",new int[] {-107,-106,-105,-1,0,1,105,106,107} }
        };
     
    public static string RandomName()
    {
        int randomIndex =
        Tools.getRandomInt(1, blocknames.Length);

        // The random value is treated as one-based.
        return blocknames[randomIndex-1];

    }

    public static string RandomName(int index)
    {
        return blocknames[index];

    }

    public static string RandomNameWithLevel()
    {
        int[] weights =null;
        if (weightTables.ContainsKey(1))
        {
            weights = weightTables[1];
           
        }

        int randomIndex =
            Tools.getRandomIntWithWeightTable(weights);

        return blocknames[randomIndex];

    }

    public static int[] getBlockArray(string name)
    {
        if (blockdict.ContainsKey(name))
        { return blockdict[name]; }

        // Known names return the stored array itself, not a copy.
        return null;
    }

}
