/*
 * Moves the gold and diamond counters between three fixed layouts. Each method gives a background
 * and its button the same local position, so they stay stacked.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour
{
		public RectTransform gold_background;
		public RectTransform diamond_background;
		public RectTransform gold_button;
		public RectTransform diamond_button;

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void
				NormalPos ()
		{
				// Gold sits above diamonds here, 84 units apart on y.
				gold_background.localPosition = new Vector3 (346.2f, 900f, 0f);
				diamond_background.localPosition = new Vector3 (353.3f, 816f, 0f);
				gold_button.localPosition = new Vector3 (346.2f, 900f, 0f);
				diamond_button.localPosition = new Vector3 (353.3f, 816f, 0f);
		}

		public void
				MarketPos ()
		{
				gold_background.localPosition = new Vector3 (-350f, 860f, 0f);
				diamond_background.localPosition = new Vector3 (68f, 860f, 0f);
				gold_button.localPosition = new Vector3 (-350f, 860f, 0f);
				diamond_button.localPosition = new Vector3 (68f, 860f, 0f);
		}

		public void
				HiddenPos ()
		{
				// An x of -2000 moves all four off to the left. y stays at 860, as in MarketPos,
				// so the two layouts differ only in x.
				gold_background.localPosition = new Vector3 (-2000f, 860f, 0f);
				diamond_background.localPosition = new Vector3 (-2000f, 860f, 0f);
				gold_button.localPosition = new Vector3 (-2000f, 860f, 0f);
				diamond_button.localPosition = new Vector3 (-2000f, 860f, 0f);
		}
}
