using UnityEngine;

/// <summary>
/// One row of the language list; selecting it applies and stores the language, then closes the
/// panel.
/// </summary>
public class LangItem : MonoBehaviour
{
	public UILabel nameLabel;
	public GameObject selectBtn;
	public LangPanel panel;

	public kLangId langId;

	protected void Awake()
	{
		UIEventListener.Get(selectBtn).onClick = didPressSelectBtn;
	}

	// Use this for initialization
	void Start ()
	{
		nameLabel.text = Localization.Get(string.Format("ui_lang_{0}", langId));
		if (langId == LangController.current.curLangId)
		{
			// Current language is marked in black.
			nameLabel.color = Color.black;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void didPressSelectBtn(GameObject btn)
	{
		LangController.current.setLang(langId);
		Setting.setLang((int)langId);
		Destroy(panel.gameObject);
	}
}

public class LangPanel : MonoBehaviour
{
	public GameObject itemPrefab;
	public UIGrid container;

	// Use this for initialization
	void Start ()
	{
		showList();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void showList()
	{
		// The template is enabled while cloning so copies start active, then hidden again.
		itemPrefab.SetActive(true);
		// Lists ids from auto up to the one before num.
		for (var langId = kLangId.auto; langId < kLangId.num; langId++)
		{
			var item = NGUITools.AddChild(container.gameObject, itemPrefab);
			var langItem = item.GetComponent<LangItem>();
			if (langItem != null)
			{
				langItem.langId = langId;
			}
		}
		itemPrefab.SetActive(false);
		container.Reposition();
	}
}
