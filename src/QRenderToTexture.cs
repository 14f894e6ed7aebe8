using UnityEngine;

/// <summary>
/// Shows what a model camera sees on this object's UITexture. SetMainTexture gives m_camera a
/// render target and makes that target the texture's main texture; the class-upgrade list item
/// binds the reward pop-up's render camera this way once (RewardPopMgr checks m_camera for null
/// first).
/// </summary>
public class QRenderToTexture : MonoBehaviour {
	public Camera m_camera;

	private RenderTexture m_RenderTexture;

	public void SetMainTexture()
	{
		if (null == m_camera)
			return;

		// One target per item, kept when the camera is bound again.
		if (null == m_RenderTexture)
			m_RenderTexture = new RenderTexture(512, 512, 24);

		m_camera.targetTexture = m_RenderTexture;

		UITexture texture = GetComponent<UITexture>();
		if (null != texture)
			texture.mainTexture = m_RenderTexture;
	}
}
