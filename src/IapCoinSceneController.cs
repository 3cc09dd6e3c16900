/*
 * Builds the coin pack list by cloning one template entry for each row of the coin table, giving
 * each clone its coinId and name. It then hides the template and repositions the scroll view; the
 * back button pops this scene.
 */
using UnityEngine;

public class IapCoinSceneController : MonoBehaviour {

    public GameObject backBtn;
    public MyScrollView scrollview;
    public GameObject itemPrefab;

    [Header("Runtime")]
    public IapCoinItem detailItem;

    protected void Awake() {
        UIEventListener.Get(backBtn).onClick = didPressBackBtn;
    }

    private void Start() {
        showList();
        ReYunSDKController.current.trackEvent("enterIapScene");
    }

    private void Update() {

    }

    protected void OnDestroy() {
        
    }

    private void showList() {
        itemPrefab.SetActive(true);
        IapCoinManager mgr = CSVManager<IapCoinManager>.sharedManager();
        // Rows are read in table order, so the list follows the table's order.
        for(int i = 0;i < mgr.getDataNum();++i) {
            int id = mgr.getId(i);
            GameObject obj = NGUITools.AddChild(scrollview.container.gameObject, itemPrefab);

            var item = obj.GetComponent<IapCoinItem>();
            if(item != null) {
                item.coinId = id;
                obj.name    = mgr.getName(id);
            }
        }
        // The template is moved to the end and switched off so it stays after the real entries and
        // is hidden.
        itemPrefab.transform.SetAsLastSibling();
        itemPrefab.SetActive(false);
        scrollview.reposition();
    }

    private void didPressBackBtn(GameObject btn) {
        Director.popScene("IapCoinScene");
    }
}
