/*
 * Each frame, this moves the object, or resizes its own clipped panel, so its content sits against
 * a chosen side of a target rectangle. The rectangle is the screen minus padding, the clip size of
 * a container's panel, or a container's local position and scale. Update builds that rectangle,
 * takes the content size from its own panel's clip range or its local scale, and asks
 * GetContentPosition for the anchored point. If either panel has no clipping, a warning is logged
 * and that frame does nothing.
 */
using UnityEngine;

/// <summary>
/// Attach to any UIPanel. Will stick to the specified items.
/// </summary>

[ExecuteInEditMode]
public class UIStick : MonoBehaviour
{
	public Transform container;

	public UIAnchor.Side side;

	public bool forceCenter;
	public bool alterSizeInsteadOfPosition;
	public RectOffset padding;

	void Update ()
	{
		Rect stickTo = new Rect(
			padding.left,
			padding.top,
			Screen.width - padding.horizontal,
			Screen.height - padding.vertical
		);

		if (container != null)
		{
			UIPanel cPanel = container.GetComponent<UIPanel>();
			if (cPanel != null)
			{
				if (cPanel.clipping == UIDrawCall.Clipping.None)
				{
					Debug.LogWarning("Container UIPanel has no clipping set. UIStick is not used.");
					return;
				}

				// With a clipped container panel, the rectangle starts at the padding offset
				// alone, and its size comes from clip range components 2 and 3.
				stickTo.x = padding.left;
				stickTo.y = padding.top;
				stickTo.width = cPanel.clipRange[2] - padding.horizontal;
				stickTo.height = cPanel.clipRange[3] - padding.vertical;
			}
			else
			{
				stickTo.x = container.localPosition.x + padding.left;
				stickTo.y = container.localPosition.y + padding.top;
				stickTo.width = container.localScale.x - padding.horizontal;
				stickTo.height = container.localScale.y - padding.vertical;
			}
		}

		UIPanel selfPanel = GetComponent<UIPanel>();

		Vector2 contentPos;
		if (selfPanel != null)
		{
			if (selfPanel.clipping == UIDrawCall.Clipping.None)
			{
				Debug.LogWarning("Space filling UIPanel has no clipping set. UIStick is not used.");
				return;
			}

			Vector2 contentSize = new Vector2(selfPanel.clipRange[2], selfPanel.clipRange[3]);
			contentPos = GetContentPosition(stickTo, contentSize, side);
		}
		else
		{
			contentPos = GetContentPosition(stickTo, transform.localScale, side);
		}

		// Unless forceCenter is set, the axis that runs along the chosen edge keeps its current
		// value, so Top only changes y.
		if (!forceCenter)
		{
			if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Bottom)
				contentPos.x = transform.localPosition.x;
			if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Right)
				contentPos.y = transform.localPosition.y;
		}

		if (!alterSizeInsteadOfPosition)
		{
			transform.localPosition = new Vector3(contentPos.x, contentPos.y, transform.localPosition.z);
		}
		else if (selfPanel != null)
		{
			// Resize mode grows the clip size by how far the content would have moved. Without its
			// own panel, nothing changes.
			selfPanel.clipRange = new Vector4(selfPanel.clipRange[0], selfPanel.clipRange[1],
				selfPanel.clipRange[2] + (contentPos.x - transform.localPosition.x),
				selfPanel.clipRange[3] + (contentPos.y - transform.localPosition.y));
		}
	}

	/// <summary>Calculates the position of the content to stick according to specified side.</summary>
	static Vector2 GetContentPosition(Rect stickTo, Vector2 contentSize, UIAnchor.Side side)
	{
		Vector2 contentPos = Vector2.zero;

		switch (side)
		{
		case UIAnchor.Side.BottomLeft: case UIAnchor.Side.Left: case UIAnchor.Side.TopLeft:
			contentPos.x = stickTo.x;
			break;
		
		case UIAnchor.Side.Top: case UIAnchor.Side.Bottom: case UIAnchor.Side.Center:
			contentPos.x = stickTo.x + 0.5f * (stickTo.width - contentSize.x);
			break;
		
		case UIAnchor.Side.TopRight: case UIAnchor.Side.Right: case UIAnchor.Side.BottomRight:
			contentPos.x = stickTo.x + stickTo.width - contentSize.x;
			break;
		}
		
		switch (side)
		{
		case UIAnchor.Side.TopLeft: case UIAnchor.Side.Top: case UIAnchor.Side.TopRight:
			// stickTo.y is treated as a downward offset, so y is negated. Example: y 10, height
			// 100, content 40, Bottom gives -(10+100-40) = -70.
			contentPos.y = -stickTo.y;
			break;
		
		case UIAnchor.Side.Left: case UIAnchor.Side.Right: case UIAnchor.Side.Center:
			contentPos.y = -(stickTo.y + 0.5f * (stickTo.height - contentSize.y));
			break;
		
		case UIAnchor.Side.BottomLeft: case UIAnchor.Side.BottomRight: case UIAnchor.Side.Bottom:
			contentPos.y = -(stickTo.y + stickTo.height - contentSize.y);
			break;
		}
		
		return contentPos;
	}
}
