/*
 * Marks a 2D trigger zone: while a collider with the decoded tag overlaps it, that collider's
 * PlayerController holds this object in matCongTrigger, and exiting clears it.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour {
    public TypeMatCong typeMatCong;
    public int numLevelNext;
    public bool isNgang;
    public bool isDoc;

    /// <summary>
    /// Sets at most one flag from typeMatCong, and never clears a flag already true.
    /// </summary>
    void Start () {
        if(typeMatCong == TypeMatCong.Ngang) {
            isNgang = true;
        } else if(typeMatCong == TypeMatCong.Doc) {
            isDoc = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.CompareTag(EncryptManager.getInstance().decode("aSIyNQ0z"))) {
            col.GetComponent<PlayerController>().matCongTrigger = this.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D col) {
        if(col.CompareTag(EncryptManager.getInstance().decode("aSIyNQ0z"))) {
            // Clears the reference even if another zone was stored after this one was entered.
            col.GetComponent<PlayerController>().matCongTrigger = null;
        }
    }
}
