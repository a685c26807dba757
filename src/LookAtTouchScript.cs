/*
 * Drives every LookAtScript under the Panda object from pointer input. While Fire1 is held, each
 * one is aimed at the touched point and activated; on release, each is reset.
 */
using UnityEngine;

public class LookAtTouchScript : MonoBehaviour
{
		public Transform panda;
		public LookAtScript[] lookAt;
		
		private void
				Awake ()
		{
				// Replaces whatever the inspector assigned with every LookAtScript found in the
				// Panda object's children.
				lookAt = GameObject.Find ("Panda").GetComponentsInChildren<LookAtScript> ();
		}

		// Use this for initialization
		private void
				Start ()
		{}
	
		// Update is called once per frame
		private void
				Update ()
		{
				if (Input.GetButton ("Fire1")) {
						TouchPlane ();
				}
						
				if (Input.GetButtonUp ("Fire1")) {
						foreach (LookAtScript look in lookAt) {
								look.reset ();
						}
				}
		}

		private void FixedUpdate(){
		}

		private void
				TouchPlane ()
		{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				// Only colliders on layer 8 within 50 units count. A miss leaves the targets and
				// active flags as they were.
				if (Physics.Raycast (ray, out hit, 50, 1 << 8)) {
						foreach (LookAtScript look in lookAt) {
								look.target = hit.point;
								look.active = true;
						}
				}
		}

		public void
				DisableLook ()
		{
				foreach (LookAtScript look in lookAt) {
						look.active = false;
				}
		}

		public void
				EnableLook ()
		{
				foreach (LookAtScript look in lookAt) {
						look.active = true;
				}
		}
}
