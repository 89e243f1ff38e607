/*
 * Scrolls the grid so that page DragIndex is centred, using X = -DragIndex × cellWidth; for
 * example, DragIndex 2 with cellWidth 200 gives -400. The y and z positions are kept.
 */
using UnityEngine;

public class ListPanelCenter : MonoBehaviour {

	public int DragIndex;

	//移动列表，让第DragIndex页居中
	public void InitCenter(){
		float X = -DragIndex * GetComponent<UIGrid>().cellWidth;
		transform.localPosition = new Vector3 (X, transform.localPosition.y, transform.localPosition.z);
	}
}
