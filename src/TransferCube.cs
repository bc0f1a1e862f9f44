/*
 * Moves the people object toward points from PathManager at the configured speed, one coroutine
 * per leg, while tilting this object toward each point; when this object's position arrives, it
 * snaps there, advances targetIndex and starts the next leg, stopping when the point is
 * -Vector3.one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TransferCube : MonoBehaviour
{
    public int targetIndex;//目标点的下标
    public GameObject people;//人
    private float speed = 1.0f;//移动物体的速度
    // Start is called before the first frame update
    void Start()
    {
        // Read once at start, so later changes to the configured speed leave this object
        // unaffected.
        speed =  Config.GetPlaneSpeed();//获得速度
        //开协程，给定初始点位置，不停的设置新的位置
        StartCoroutine(Move(PathManager._Instance.GetPoint(targetIndex)));
    }
    //移动协同程序
    IEnumerator Move(Vector3 targetPoint)
    {
        //如果不是终点
        if (targetPoint != -Vector3.one)
        {
            //移动到指定位置  
            while ((targetPoint - transform.position).sqrMagnitude > 0.001f)
            {
                //往指定方向移动；
                people.transform.position +=  (targetPoint - transform.position).normalized * Time.deltaTime * speed;
                //方块，根据目标点与当前点的三维位置的大小关系，来设置旋转角度
                if (targetPoint.y > transform.position.y)
                {
                    // Vector3.Angle is unsigned (0 to 180), so the sign comes from whether the
                    // target lies above.
                    transform.eulerAngles = new Vector3(0, 0, Vector3.Angle(Vector3.right, targetPoint - transform.position));
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, -Vector3.Angle(Vector3.right, targetPoint - transform.position));
                }
                yield return null;
            }
            //将位置置为目标点；
            transform.position = targetPoint;
            //方块的目标索引增加
            targetIndex++;
            // Each leg starts a fresh coroutine; the current one then ends.
            StartCoroutine(Move(PathManager._Instance.GetPoint(targetIndex)));
        }
    }
}
