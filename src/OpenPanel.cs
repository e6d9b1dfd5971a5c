using UnityEngine;

/// <summary>
/// Full-screen fader: it fades in from the texture's alpha at scene start and fades out before
/// LoadNext changes level.
/// </summary>
public class OpenPanel : MonoBehaviour
{
	public static bool bComplete;		// 오프닝 끝.

	private bool first;			// 이미지의 알파값 조정으로 점점 흐려지게 하기 위해 아래의 값 선언
	private float eTime = 0;
	private GUITexture tex;

	private bool close = false;
	private int	next;
	private bool loading = false;

	static OpenPanel ()
	{
	}

	private void Start ()
	{
		loading = true;
		first = true;
		eTime = 0;
		tex = GetComponent<GUITexture>();
		tex.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

		bComplete = false;
	}

	public bool IsLoading ()
	{
		return loading;
	}

	public void LoadNext(int index)
	{
		// Ignored while a fade is running. Input is blocked until the fade-in passes half alpha.
		if(!loading)
		{
			loading = true;
			next = index;
			close = true;
			// The fade-out takes over from a fade-in that has not ended.
			first = false;
		}
	}

	private void Update ()
	{
		if (first)
		{
			Color col = tex.color;

			// The fade-in takes one second from alpha 1.
			col.a -= Time.deltaTime;

			if (col.a < 0f)
			{
				col.a = 0f;

				first = false;

				bComplete = true;
			}
			else if (tex.color.a < 0.5f)
			{
				loading = false;
			}

			tex.color = col;
		}

		if(close)
		{			
			Color col = tex.color;
			
			col.a += Time.deltaTime;
			
			if(col.a > 1f)
			{
				col.a = 1;
				tex.color = col;
				// The level loads on the frame alpha passes 1.
				Application.LoadLevel(next);
			}
				
			tex.color = col;
		}
	}
}
