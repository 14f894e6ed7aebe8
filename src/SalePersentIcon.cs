/*
 * Holds a sale value and shows it on Label, rewriting the text only when the value actually
 * changes.
 */
using UnityEngine;

public class SalePersentIcon : MonoBehaviour
{
	public UILabel Label;
	private int Sale;

	public int _Sale
	{
		get
		{
			return	Sale;
		}

		set
		{
			if (Sale == value)
			{
				return;
			}
			Sale = value;
			if (null != Label)
			{
				Label.text = Sale.ToString();
			}
		}
	}
}
