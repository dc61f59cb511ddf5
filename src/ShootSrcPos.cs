/*
 * Holds a static table of fourteen shooter source positions, indexed by slot.
 */
using UnityEngine;


public class ShootSrcPos
{

    /// <summary>
    /// Every entry is (0, 282.05, 0) except index 1, which is (0, -282.05, 0). The array is static,
    /// so one copy is shared by all callers.
    /// </summary>
    public static Vector3[] ShootPos = new Vector3[]{   new Vector3(0,282.05f,0),//上
                                                        new Vector3(0,-282.05f,0),//下
                                                        new Vector3(0,282.05f,0),//左
                                                        new Vector3(0,282.05f,0),//右
                                                        new Vector3(0,282.05f,0)//左
                                                        ,new Vector3(0,282.05f,0)//上2
                                                        ,new Vector3(0,282.05f,0)//下2
                                                        ,new Vector3(0,282.05f,0)//下3
                                                        ,new Vector3(0,282.05f,0)//右2
                                                        ,new Vector3(0,282.05f,0)//左2
															,new Vector3(0,282.05f,0)//左2
															,new Vector3(0,282.05f,0)//左2
															,new Vector3(0,282.05f,0)//左2
															,new Vector3(0,282.05f,0)//左2
    };

}
