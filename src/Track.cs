/*
 * On each enable, turns back on the BoxCollider2D of every direct child tagged CheckPoint.
 */
using UnityEngine;

public class Track : MonoBehaviour
{
	void OnEnable(){
		for(int i=0;i<transform.childCount;i++){
			if(transform.GetChild(i).CompareTag("CheckPoint")){
				transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
			}
		}
    }
}
