/*
 * Plain holder for one VIP table row's id and level.
 */
using UnityEngine;
public class VIPData
{
    public int id ;
    public int dataId;
    public int level;
    public VIPData()
	{

	}

  
}
