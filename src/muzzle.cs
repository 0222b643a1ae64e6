using UnityEngine;

public class muzzle : MonoBehaviour {

	//flash prefabs by color
	public GameObject red;
	public GameObject green;
	public GameObject yellow;
	public GameObject blue;

	//shows a flash of the round's color at the end of the gun
	public void Fire(bullet.bulletTypes bulletType) {
		GameObject flash = null;
		if (bulletType == bullet.bulletTypes.Red) {
			flash = red;
		}
		else if (bulletType == bullet.bulletTypes.Green) {
			flash = green;
		}
		else if (bulletType == bullet.bulletTypes.Yellow) {
			flash = yellow;
		}
		else if (bulletType == bullet.bulletTypes.Blue) {
			flash = blue;
		}
		if (flash != null) {
			GameObject instanceFlash = Instantiate(flash);
			instanceFlash.transform.position = transform.position;
			instanceFlash.transform.rotation = transform.rotation;
		}
	}
}
