/*
 * Scrolls the material's texture sideways only while the renderer is on screen, and resets the
 * offset when it leaves.
 */
using UnityEngine;
using System.Collections;

public class TextureScroll : MonoBehaviour
{
	bool _isVisible;
	Material _mat;

	float scrollSpeed = 0.05f;

	void Awake()
	{
		_mat = renderer.material;
	}


	void OnBecameVisible()
	{
		_isVisible = true;
		StartCoroutine("Scroll");
	}

	void OnBecameInvisible()
	{
		_isVisible = false;
		StopCoroutine("Scroll");
		_mat.mainTextureOffset = Vector2.zero;
	}

	IEnumerator Scroll()
	{
		Vector2 _currentOffset = _mat.mainTextureOffset;
		float _tmpOffset = 0;
		
		while (_isVisible)
		{
			// The offset follows Time.time, not time on screen: at 20 seconds it is 20 × 0.05 = 1.
			_tmpOffset = Time.time * scrollSpeed;
			_mat.mainTextureOffset = new Vector2(_tmpOffset, _currentOffset.y);
			yield return null;
		}
	}
}
