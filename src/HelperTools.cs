/*
 * Static helpers callable from Lua for measuring text width, counting rich-text colour tags,
 * setting canvas and sorting-group order, running DOTween fades and moves, colouring text and
 * outlines, playing legacy Animation clips, and working out signed angles. The methods share no
 * state, and each one acts only on the object or component passed to it. The two width methods get
 * their font differently: one builds a temporary OS font on every call and destroys it afterwards,
 * the other uses the font, size and style of an existing Text. RemoveStringRich starts a recursive
 * scan that moves a shared index forward one tag pair at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SLua;

[CustomLuaClass]
public partial class HelperTools
{
	/// <summary>
	/// 获得字符串长度
	/// </summary>
	public static int GetStrFontlen(string str)
	{
		int _length = 0;
		// An empty string returns 0 before any font is created, and a null string throws here.
		if (str.Length == 0)
		{
			return _length;
		}

		// A new font object is made on every call, so it must be destroyed at the end to avoid
		// leaking one per measurement.
		Font _font = Font.CreateDynamicFontFromOSFont("FZY4JW", 18);//FZY4JW

		// Glyphs must be requested into the font texture before GetCharacterInfo can return their
		// metrics.
		_font.RequestCharactersInTexture(str);

		for (int i = 0; i < str.Length; i++)
		{
			CharacterInfo _info;
			_font.GetCharacterInfo(str[i], out _info);
			// Advance is the horizontal pen step of each glyph, so the sum is the width of the
			// string laid out on one line.
			_length += _info.advance;
		}
		Object.Destroy(_font);
		return _length;
	}
	

	/// <summary>
	/// Returns how many complete colour-open and colour-close tag pairs the scan finds, starting
	/// from the beginning of the string.
	/// </summary>
	public static int RemoveStringRich(string _str)
	{
		int _index = 0;
		int _count = 0;
		StringRichCount(ref _index, _str, ref _count);
		return _count;
	}
	/// <summary>
	/// Each call scans from index, and on the first complete pair it adds one to m_count, moves
	/// index past the closing tag and recurses. Example: "&lt;color=#ff0000&gt;hi&lt;/color&gt;"
	/// (25 chars) gives i=0, j=7 and k=2, so index becomes 25 and the count 1. The next call then
	/// returns at once.
	/// </summary>
	public static void StringRichCount(ref int index, string _str, ref int m_count)
	{
		string m_str = "";
		string m_strR = "";

		if (index >= _str.Length)
		{
			return;
		}
		string m_strLL = _str.Substring(index, _str.Length - index);

		for (int i = 0; i < m_strLL.Length; i++)
		{
			// Text shorter than 20 chars stops the scan, so very short tagged strings count
			// nothing.
			if (m_strLL.Length < 20)
			{
				return;
			}
			// The i + 7 bound keeps Substring(i, 7) inside the string.
			if (m_strLL[i] == '<' && i + 7 <= m_strLL.Length)
			{
				string str = m_strLL.Substring(i, 7);
				m_str = m_strLL.Substring(i + 7, m_strLL.Length - i - 7);

				if (str.Equals("<color="))
				{
					for (int j = 0; j < m_str.Length; j++)
					{
						if (m_str.Length < 15)
						{
							return;
						}
						// The first '>' after the opening tag text ends the tag, and j is the
						// length of the colour value.
						if (m_str[j] == '>' && m_str.Length > 8)
						{
							m_strR = m_str.Substring(j + 1, m_str.Length - j - 1);

							for (int k = 0; k < m_strR.Length; k++)
							{
								// Stopping when fewer than 8 chars remain keeps Substring(k, 8) in
								// range and ends the scan.
								if (m_strR.Length - k < 8)
								{
									return;
								}
								if (m_strR[k] == '<')
								{

									if (m_strR.Substring(k, 8).Equals("</color>"))
									{
										m_count += 1;
										// The opening tag is 7 + j + 1 long, j being the value's
										// length, e.g. 15 for <color=#ff0000>.
										index += k + 8 + i + 8 + j;
										StringRichCount(ref index, _str, ref m_count);
										return;
									}
								}
							}
						}
					}
				}

			}
		}
	}
	
	/// <summary>
	/// Offsets the Canvas's current order by order, so the change is relative. It does nothing if
	/// there is no Canvas.
	/// </summary>
	public static void SetCanvas(GameObject gameobject, int order)
	{
		if (gameobject != null)
		{
			Canvas canvas = gameobject.GetComponent<Canvas>();
			if (canvas != null)
			{
				canvas.sortingOrder = canvas.sortingOrder + order;
			}
		}
	}

	/// <summary>
	/// Tweens anchoredPosition over 0.5 s through a getter and setter, so the move happens in
	/// anchor space.
	/// </summary>
	public static void DoMoveByRectTransform(RectTransform m_rectTransform, Vector2 to)
	{
		DOTween.To(() => m_rectTransform.anchoredPosition,
			x => m_rectTransform.anchoredPosition = x,
			to, 0.5f);
	}

	/// <summary>
	/// The change is absolute, and a Canvas is added if missing. overrideSorting is required, or a
	/// nested Canvas keeps its parent's order.
	/// </summary>
	public static void SetCanvasByValue(GameObject gameobject, int order)
	{
		if (gameobject != null)
		{
			Canvas canvas = gameobject.GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = gameobject.AddComponent<Canvas>();
			}
			if (canvas != null)
			{
				canvas.overrideSorting = true;
				canvas.sortingOrder = order;
			}

		}
	}

	/// <summary>
	/// Reads the order plus the offset without changing it. It returns 0 when the object or Canvas
	/// is missing, which cannot be told apart from a real sum of 0.
	/// </summary>
	public static int GetCanvasSort(GameObject gameobject, int order)
	{
		if (gameobject != null)
		{
			Canvas canvas = gameobject.GetComponent<Canvas>();
			if (canvas != null)
			{
				return canvas.sortingOrder + order;
			}
			else
			{
				return 0;
			}
		}
		else
		{
			return 0;
		}
	}
	public static Tweener DoFacade(GameObject gameObject)
	{
		Graphic graphic = gameObject.GetComponent<Graphic>();
		if (graphic != null)
		{
			// Loop count -1 with Yoyo keeps pulsing between the starting alpha and 1 until the
			// returned tweener is killed. It returns null when there is no Graphic.
			return graphic.DOFade(1.0f, 1.0f).SetLoops(-1, LoopType.Yoyo);
		}
		return null;
	}
	public static Tweener DoFacadeTime(GameObject gameObject, float endValue, float duration)
	{
		Graphic graphic = gameObject.GetComponent<Graphic>();
		if (graphic != null)
		{
			return graphic.DOFade(endValue, duration);
		}
		return null;
	}

	public static void SetTextColor(GameObject gameObject, Color Maincolor, Color OutLineColor)
	{
		Text m_text = gameObject.GetComponent<Text>();
		if (m_text != null)
		{
			m_text.color = Maincolor;
		}
		// Each outline component is optional, and only those present get OutLineColor.
		Outline m_outline = gameObject.GetComponent<Outline>();
		if (m_outline != null)
		{
			m_outline.effectColor = OutLineColor;
		}
		Outline8 m_outline8 = gameObject.GetComponent<Outline8>();
		if (m_outline8 != null)
		{
			m_outline8.effectColor = OutLineColor;
		}

		OutLineEx m_outLineEx = gameObject.GetComponent<OutLineEx>();
		if (m_outLineEx != null)
		{
			m_outLineEx.OutlineColor = OutLineColor;
		}
	}

	public static void SetRaycaster(GameObject target, bool mState)
	{
		GraphicRaycaster mGR = target.GetComponent<GraphicRaycaster>();
		if (mGR)
			mGR.enabled = mState;
	}


	/// <summary>
	/// Uses the Text's own font, size and style, so the width matches what that Text renders.
	/// </summary>
	public static float GetStrFontlenByText(Text uiText, string str)
	{
		uiText.font.RequestCharactersInTexture(str, uiText.fontSize, uiText.fontStyle);
		CharacterInfo info;
		float length = 0.0f;
		for (int i = 0; i < str.Length; i++)
		{
			uiText.font.GetCharacterInfo(str[i], out info, uiText.fontSize, uiText.fontStyle);
			length += info.advance;
		}
		return length;
	}

	public static void SetColorShodow(Shadow shadow, Color color, bool isRichText, string value)
	{
		if (shadow != null)
		{
			Color richColor;
			// The parsed HTML colour, e.g. "#FF0000", replaces color only when isRichText is set
			// and the parse succeeds.
			if (isRichText && ColorUtility.TryParseHtmlString(value, out richColor))
			{
				color = richColor;
			}
			shadow.effectColor = color;
		}
	}

	public static void PlayAnimationLoop(Animation ani, string clipName) {
		if (ani != null) {
			if (ani.GetClipCount () == 0)
				return;

			if (ani.wrapMode != WrapMode.Loop)
				ani.wrapMode = WrapMode.Loop;
			
			// A null or empty clipName plays the default clip.
			if (clipName != null && !string.IsNullOrEmpty (clipName)) {
				ani.enabled = true;
				ani.Play (clipName);
			} else {
				ani.enabled = true;
				ani.Play ();
			}
		}
	}

	public static void StopAnimationAtFirstFrame(Animation ani, string animName) {
		if (ani != null) {
			// animName must name a clip on ani, otherwise tAS is null and the time assignment
			// throws.
			AnimationState tAS = ani [animName];
			ani.Play (animName);
			tAS.time = 0f;
			// Sample applies the pose at time 0 before the state is disabled, which leaves the
			// object frozen on the first frame.
			ani.Sample ();
			tAS.enabled = false;
		}
	}

	public static void KillTweener(Tweener tween)
	{
		// Kill(false) stops without jumping to the end value. A null tween throws.
		tween.Kill(false);
	}

	/// <summary>
	/// order sorting order.
	/// </summary>
    public static void SetSortingGroupByValue(GameObject gameobject, int order)
    {
        if (gameobject != null)
        {
			// Same add-if-missing pattern as SetCanvasByValue, but on a SortingGroup, so all
			// renderers under the object sort as one unit.
			var sortingGroup = gameobject.GetComponent<UnityEngine.Rendering.SortingGroup>();
            if (sortingGroup == null)
            {
				sortingGroup = gameobject.AddComponent<UnityEngine.Rendering.SortingGroup>();
            }
            if (sortingGroup != null)
            {
                sortingGroup.sortingOrder = order;
            }

        }
    }

	public static float GetAngleByVector3(Vector3 self, Vector3 vector3)
	{
		float angle;
		if (vector3.x > self.x)
		{
			// Example: self (0,1,0) and vector3 (1,0,0) give 90°, negated to -90° because vector3
			// has the greater x.
			angle = -Vector3.Angle(self, vector3);
		}
		else
		{
			angle = Vector3.Angle(self, vector3);

		}
		return angle;
	}


	/// <summary>
	/// 获得与前方向（单位矢量）的夹角. dir 矢量方向
	/// </summary>
	public static float GetAngleByDirection(Vector3 self, Vector3 target, Vector3 dir)
	{
		Vector3 disDirection = target - self;
		float angle = Vector3.Angle(dir, disDirection.normalized);
		// Example: self at the origin, target (1,1,0) and dir up give 45°, which becomes -45°
		// because target.x is greater.
		if (target.x > self.x)
		{
			angle = -angle;
		}
		return angle;
	}

	public static void SetSpriteRenderSortingOrderInChildRen(GameObject gameobject, int order)
	{
		if (gameobject)
		{
			// Passing true includes inactive children as well as the object itself.
			SpriteRenderer[] Renders = gameobject.GetComponentsInChildren<SpriteRenderer>(true);
			foreach (SpriteRenderer spriteRender in Renders)
			{
				spriteRender.sortingOrder = order;
			}
		}
	}

}
