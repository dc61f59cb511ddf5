/*
 * Test rig for the shooter. Start opens the two door halves by playing their width tweens.
 * StartShoot creates a Bullet prefab under the BulletList child at local position (1, 1, 1) and
 * full scale, with its Sprite child set to Normal movement.
 */
using UnityEngine;

public class TestShoot : MonoBehaviour {

    public GameObject go;
	// Use this for initialization
	void Start () 
    {
        transform.FindChild("Door/DoorLeft").GetComponent<TweenWidth>().PlayForward();
        transform.FindChild("Door/DoorRight").GetComponent<TweenWidth>().PlayForward();
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void StartShoot()
    {
        GameObject preBullet = Resources.Load("Prefab/Bullet") as GameObject;
        GameObject obbullet = GameObject.Instantiate(preBullet);
        obbullet.transform.parent = transform.FindChild("BulletList");
        obbullet.transform.localScale = Vector3.one;
        obbullet.transform.localPosition = Vector3.one;
        obbullet.transform.FindChild("Sprite").GetComponent<TestBullet>().type = TestBullet.MoveType.Normal;

    }
}
