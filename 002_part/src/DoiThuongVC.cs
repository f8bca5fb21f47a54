/*
 * Runs a reward-exchange screen. Start clears the shared GameInfo lists, subscribes to the
 * socket's plugin and private message events, and asks for the card list. Each tab button later
 * sends its own list request or reuses a cached list. Replies reach onPluginMessageEvent, which
 * copies the returned array into a GameInfo list and passes it to a grid builder; the builder
 * instantiates one prefab per entry and tags its buttons with the entry's index. A click reads
 * that index back to pick the entry, keeps it in tempEdXacNhan and opens a confirmation.
 * clickXacNhan then sends the exchange request with typeXacNhan, the phone number and the entry's
 * key "1".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Electrotank.Electroserver5.Api;

/// <summary>
/// Most public fields are dereferenced without null checks in Start and the tab handlers, so they
/// must be set on the component before the scene runs.
/// </summary>
public class DoiThuongVC : MonoBehaviour
{

	#region Members
	private bool isPush;
	private bool isThoat;

	/// <summary>
	/// Found by name in Start. OnDestroy tests it for null before unsubscribing, so destroying the
	/// object before Start ran removes nothing.
	/// </summary>
	GameObject goSocket;

	// Score 
	public UILabel lblUseName;
	public UILabel lblMoney;
	public UILabel lbNotify;

	public GameObject gridTuyen;
	public GameObject gridVatPham;
	public GameObject gridNhanThuong;

	// hướng dẫn đổi thưởng 
	public GameObject panelHuongdan;

	// HOP THOAI XAC  NHAN 
	public GameObject panelDoi;

	// nhập số điện thoại 
	public UIInput tfSdt;

	// hướng dâdn đổi thưởc
	public GameObject gridHuongdan;

	// button select request 
	public GameObject goDoiThe;
	public GameObject goDoiVp;
	public GameObject goHD;
	public GameObject goChuyenKhoan;
	public GameObject panelDoithanhcong;
	public UILabel lbDoithanhcong;
	int type_list;
	// lưu độ dời x của grit

	float default_GripPosX;
	/// <summary>
	/// These three defaults (-510, 255, 250) are written back to the card grid at the start of
	/// every reloadGird call. A transfer list overwrites the grid with 360 by 240 cells at x -363,
	/// and this reset undoes that for the next card list.
	/// </summary>
	float default_GripCellW;
	float default_GripCellH;

	// panel hiển thị chưa có giao dịch 
	public GameObject panelChuaDoiThuong;
	// mang chua thong tin huong dan 
	EsObject[] arrHuongDan;
	/// <summary>
	/// onClickListenerHuongDan fills child 2 with an entry's key "73" and the first child of child
	/// 4 with its key "75".
	/// </summary>
	public GameObject panelHDDetail;
	/// <summary>
	/// Holds the entry picked by the last grid click. It stays null until a click, and clickXacNhan
	/// does nothing while it is null. It keeps its value after a successful exchange.
	/// </summary>
	private EsObject tempEdXacNhan = null;

	/// <summary>
	/// clickHuongDan sends the history request only while this label is empty, and a NewsPlugin 505
	/// reply is what fills it.
	/// </summary>
	public UILabel lblcontent;

	public GameObject gO_Help;

	// đổi trong pop up  kiểu 1;2; 3 lần lượt là card,itemVP,ChuyenKhoan
	int typeXacNhan = 1;
	// name hiển thị khi thực hiện xong 
	string tempName = string.Empty;

	#endregion

	// Use this for initialization
	void Start()
	{

		// Loading is hidden here and shown again just before the card request below. After that,
		// the grid's end-of-frame coroutine hides it.
		PelviRexLoadView.instance.hiddenLoading();

		PelviRexMess.instance.addTo(gameObject);
		PelviRexLoadView.instance.addTo(gameObject);

		lblUseName.text = User.userName;
		lblMoney.text = GameInfo.convertMoneyNum(User.money);
		lbNotify.text = Save.strNotify;

		panelHuongdan.SetActive(false);
		panelHDDetail.SetActive(false);

		panelDoithanhcong.SetActive(false);

		// Reparenting under this screen and zeroing local position and unit scale centres the
		// confirmation panel on this object, whatever its place in the scene. It stays hidden
		// until a grid click opens it.
		panelDoi.transform.parent = gameObject.transform;
		panelDoi.transform.localPosition = new Vector3(0, 0, 0);
		panelDoi.transform.localScale = new Vector3(1, 1, 1);
		panelDoi.SetActive(false);

		panelChuaDoiThuong.SetActive(false);



		// Start needs an object named PelviRexSocket in the scene. Every request and both event
		// subscriptions go through it.
		goSocket = GameObject.Find("PelviRexSocket");

		isPush = false;

		// add su kien 
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage +=
			new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);

		// OnDestroy removes both handlers with freshly built delegates. That works because C#
		// delegates compare equal by target and method.
		goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent +=
			new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);

		// add mang chua card trong ListCardOut
		GameInfo.listCardOut.Clear();
		// These lists are shared through GameInfo. Emptying them here stops entries from an
		// earlier visit from passing the Count checks in SendListCard, SendListItem and
		// clickHuongDan, so each tab fetches its data again.
		GameInfo.listItemVatPham.Clear();
		GameInfo.listItemNhanThuong.Clear();


		PelviRexLoadView.instance.showLoading();
		// The reply comes back as a CashoutPlugin command 502, and key "27" in it chooses which
		// grid gets built.
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListCard());

		default_GripPosX = -510;
		default_GripCellH = 250;
		default_GripCellW = 255;


		// load game object cac elemnt khong phan ung voi loaddelay 
		StartCoroutine(loadElementDelay());
	}



	/// <summary>
	/// Waits one frame after Start, then sets the grids: cards shown, history and items hidden,
	/// guide panel hidden. This overrides whatever active state they had in the scene.
	/// </summary>
	IEnumerator loadElementDelay()
	{
		yield return null;
		panelHuongdan.SetActive(false);
		gridTuyen.SetActive(true);
		gridNhanThuong.SetActive(false);
		gridVatPham.SetActive(false);
	}


	/// <summary>
	/// Puts the private message in the notice label and starts a 10-unit timer on goHD. When the
	/// timer finishes, onFinishNotify restores the standing notice text.
	/// </summary>
	void onPrivateMessageEvent(PrivateMessageEvent ev)
	{

		Debug.Log("sadasda asda sdas" + ev.Message);
		lbNotify.text = ev.Message;
		TuTimer.instance(goHD).Begin(10);
		goHD.GetComponent<TuTimer>().onFinish += onFinishNotify;
	}

	/// <summary>
	/// Unsubscribes itself first, so each subscription added by onPrivateMessageEvent runs once
	/// before being removed.
	/// </summary>
	private void onFinishNotify(float timeDiff, GameObject goParent)
	{
		goHD.GetComponent<TuTimer>().onFinish -= onFinishNotify;

		lbNotify.text = Save.strNotify;
	}

	#region load  tro giao dien

	// ham show card
	IEnumerator waitDrawFrame()
	{

		// Waiting until the end of the frame lets the cells instantiated this frame exist before
		// the loading view is hidden and the card grid is shown.
		yield return new WaitForEndOfFrame();
		PelviRexLoadView.instance.hiddenLoading();
		gridTuyen.SetActive(true);
	}

	// vat pham

	IEnumerator waitDrawFrameVp()
	{

		// Same end-of-frame wait as waitDrawFrame, but it reveals the item grid.
		yield return new WaitForEndOfFrame();
		PelviRexLoadView.instance.hiddenLoading();
		gridVatPham.SetActive(true);
	}

	/// <summary>
	/// Builds one cell per entry under gridTuyen. Type 1 uses the card prefab, 2 the item prefab
	/// and any other value the transfer prefab. Each cell's buttons get the entry's index i, and
	/// the click handlers use it to index straight back into a GameInfo list, so this list and the
	/// handler's list must hold the same entries in the same order. New cells are added beside the
	/// grid's existing children.
	/// </summary>
	private void reloadGird(List<EsObject> listItem, int type)
	{

		// The grid built or shown last decides the exchange type sent by clickXacNhan: 1 card, 2
		// item, 3 transfer.
		typeXacNhan = type;
		string nhacungcap = string.Empty;
		string linkimgs = string.Empty;
		// Five cells per row by default. The transfer branch lowers this to 3 for its wider cells.
		int maxperLine = 5;
		gridTuyen.GetComponent<UIGrid>().cellHeight = default_GripCellH;
		gridTuyen.GetComponent<UIGrid>().cellWidth = default_GripCellW;
		gridTuyen.transform.localPosition = new Vector3(default_GripPosX, -55, 0);
		// With an empty list no cells are made, but the grid is still repositioned and
		// waitDrawFrame still hides loading and shows it.
		if (listItem.Count > 0)
		{
			for (int i = 0; i < listItem.Count; i++)
			{
				// tạo mỗi cái chap bài giống nhau  

				EsObject edItem = listItem[i];
				GameObject card1 = null;
				if (type == 1)
				{
					// Resources.Load returns an Object, so the instantiated clone is cast to
					// GameObject. The prefab must sit in a Resources folder under this exact name.
					card1 = (GameObject)Instantiate(Resources.Load("pf_doithuong_card"));
				}
				else if (type == 2)
				{
					card1 = (GameObject)Instantiate(Resources.Load("pf_doithuong_item"));
				}
				else card1 = (GameObject)Instantiate(Resources.Load("pf_cellChuyenKhoan"));


				// add mess cho bài biết khi ấn truy vấn bài 
				if (type == 1)
				{
					// Children 0, 4 and 5 are the clickable parts of a card cell. All three carry
					// the same index, so any of them selects the same entry.
					card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;

					// add mệnh giá tiền 
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VNĐ"; // 10000  03
					// Key "4" is the same amount that clickListenner later puts in the
					// confirmation text, followed by " Vàng".
					card1.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000  04

					// add tên gói 
					nhacungcap = edItem.getString("2", string.Empty);
					// ẩn hiện image + hình đại diện
					card1.transform.GetChild(4).gameObject.SetActive(true);
					// Card cells show the sprite button (child 4) and hide the texture (child 5).
					// Item cells do the opposite, since their picture is downloaded.
					card1.transform.GetChild(5).gameObject.SetActive(false);

					// The provider name is matched by case-sensitive substring in the order
					// Viettel, Vina, Mobi. The first hit picks the sprite name set on child 4.
					if (nhacungcap.Contains("Viettel"))
					{
						linkimgs = "co_viettel";
					}
					else if (nhacungcap.Contains("Vina"))
					{
						linkimgs = "co_vina";
					}
					else if (nhacungcap.Contains("Mobi"))
					{
						linkimgs = "co_mobi";
					}
					// text 
					card1.transform.GetChild(3).GetComponent<UILabel>().text = nhacungcap;
					// texture 
					card1.transform.GetChild(4).GetComponent<UIButton>().normalSprite = linkimgs;

					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListenner);
					// All three parts route to clickListenner, which reads UIButton.current to
					// tell which cell was pressed.
					EventDelegate.Add(card1.transform.GetChild(4).GetComponent<UIButton>().onClick, clickListenner);
					EventDelegate.Add(card1.transform.GetChild(5).GetComponent<UIButton>().onClick, clickListenner);
				}
				else if (type == 3)
				{

					// kiểu chuyển khoan 
					maxperLine = 3;
					// The layout change runs for every transfer entry, but each pass writes the
					// same values. The grid ends at 3 columns of 360 by 240 cells.
					gridTuyen.GetComponent<UIGrid>().cellHeight = 240;
					gridTuyen.GetComponent<UIGrid>().cellWidth = 360;
					gridTuyen.transform.localPosition = new Vector3(-363, 125, 0);

					// The transfer prefab keeps its MyButtonData and UIButton on the root object,
					// not on a child as the card and item prefabs do.
					card1.transform.GetComponent<MyButtonData>().ButtonIntValue = i;
					// add mệnh giá tiền 
					card1.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VND"; // 10000  03
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000  04

					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetComponent<UIButton>().onClick, clickListennerChuyenKhoan);
				}
				else
				{
					//add tag cho nuts xem thông tin card  
					card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;

					card1.transform.GetChild(5).gameObject.SetActive(true);
					card1.transform.GetChild(4).gameObject.SetActive(false);
					// add mệnh giá tiền 
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VNĐ"; // 10000
					card1.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000

					// add tên gói 
					card1.transform.GetChild(3).GetComponent<UILabel>().text = edItem.getString("2", string.Empty);

					// add texture 
					Debug.Log("url " + edItem.getString("5", string.Empty) + "/" + card1.transform.GetChild(5).gameObject.name);

					// The download starts immediately from the URL under key "5". GetImageUrl
					// applies the texture to child 5 whenever the request completes, possibly
					// after the grid has already been shown.
					WWW www = new WWW(edItem.getString("5", string.Empty));
					StartCoroutine(GetImageUrl(www, card1.transform.GetChild(5).gameObject));


					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListennerVatPham);
					EventDelegate.Add(card1.transform.GetChild(4).GetComponent<UIButton>().onClick, clickListennerVatPham);
					EventDelegate.Add(card1.transform.GetChild(5).GetComponent<UIButton>().onClick, clickListennerVatPham);

				}


				// Setting transform.parent keeps the world scale, which alters localScale under a
				// scaled grid. Resetting it to 1 lets the cell keep its prefab size.
				card1.transform.parent = gridTuyen.transform;
				card1.transform.localScale = new Vector3(1, 1, 1);


			}
		}

		gridTuyen.GetComponent<UIGrid>().maxPerLine = maxperLine;
		// repositionNow asks UIGrid to lay the children out again using the new cell size and
		// maxPerLine.
		gridTuyen.GetComponent<UIGrid>().repositionNow = true;

		StartCoroutine(waitDrawFrame());
	}



	/// <summary>
	/// Works like reloadGird, but fills gridVatPham, uses 320-high cells for non-transfer types,
	/// and finishes through waitDrawFrameVp. onPluginMessageEvent calls it only for type 2 replies,
	/// so the item branch is the one used.
	/// </summary>
	private void reloadGirdVatPham(List<EsObject> listItem, int type)
	{

		typeXacNhan = type;
		string nhacungcap = string.Empty;
		string linkimgs = string.Empty;
		int maxperLine = 5;
		// Item cells are 320 high against 250 for card cells, and are otherwise placed at the same
		// defaults.
		gridVatPham.GetComponent<UIGrid>().cellHeight = 320;
		gridVatPham.GetComponent<UIGrid>().cellWidth = default_GripCellW;
		gridVatPham.transform.localPosition = new Vector3(default_GripPosX, -55, 0);
		if (listItem.Count > 0)
		{
			for (int i = 0; i < listItem.Count; i++)
			{
				// tạo mỗi cái chap bài giống nhau  

				EsObject edItem = listItem[i];
				GameObject card1 = null;
				if (type == 1)
				{
					card1 = (GameObject)Instantiate(Resources.Load("pf_doithuong_card"));
				}
				else if (type == 2)
				{
					card1 = (GameObject)Instantiate(Resources.Load("pf_doithuong_item"));
				}
				else card1 = (GameObject)Instantiate(Resources.Load("pf_cellChuyenKhoan"));


				// add mess cho bài biết khi ấn truy vấn bài 
				if (type == 1)
				{
					card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;

					// add mệnh giá tiền 
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VNĐ"; // 10000  03
					card1.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000  04

					// add tên gói 
					nhacungcap = edItem.getString("2", string.Empty);
					// ẩn hiện image + hình đại diện
					card1.transform.GetChild(4).gameObject.SetActive(true);
					card1.transform.GetChild(5).gameObject.SetActive(false);

					if (nhacungcap.Contains("Viettel"))
					{
						linkimgs = "co_viettel";
					}
					else if (nhacungcap.Contains("Vina"))
					{
						linkimgs = "co_vina";
					}
					else if (nhacungcap.Contains("Mobi"))
					{
						linkimgs = "co_mobi";
					}
					// text 
					card1.transform.GetChild(3).GetComponent<UILabel>().text = nhacungcap;
					// texture 
					card1.transform.GetChild(4).GetComponent<UIButton>().normalSprite = linkimgs;

					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListenner);
					EventDelegate.Add(card1.transform.GetChild(4).GetComponent<UIButton>().onClick, clickListenner);
					EventDelegate.Add(card1.transform.GetChild(5).GetComponent<UIButton>().onClick, clickListenner);
				}
				else if (type == 3)
				{

					// kiểu chuyển khoan 
					maxperLine = 3;
					gridVatPham.GetComponent<UIGrid>().cellHeight = 240;
					gridVatPham.GetComponent<UIGrid>().cellWidth = 360;
					gridVatPham.transform.localPosition = new Vector3(-363, 125, 0);

					card1.transform.GetComponent<MyButtonData>().ButtonIntValue = i;
					// add mệnh giá tiền 
					card1.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VND"; // 10000  03
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000  04

					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetComponent<UIButton>().onClick, clickListennerChuyenKhoan);
				}
				else
				{
					//add tag cho nuts xem thông tin card  
					card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
					card1.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;

					// Child 5 holds the downloaded picture and also receives clicks, so it is
					// shown here and the sprite button child 4 is hidden.
					card1.transform.GetChild(5).gameObject.SetActive(true);
					card1.transform.GetChild(4).gameObject.SetActive(false);
					// add mệnh giá tiền 
					card1.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("3", string.Empty)) + " VNĐ"; // 10000
					card1.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edItem.getString("4", string.Empty)) + " V"; // 100.000

					// add tên gói 
					card1.transform.GetChild(3).GetComponent<UILabel>().text = edItem.getString("2", string.Empty);

					// add texture 
					Debug.Log("url " + edItem.getString("5", string.Empty) + "/" + card1.transform.GetChild(5).gameObject.name);

					// Each item cell starts its own download. The null test in GetImageUrl covers
					// a cell destroyed before the download ends.
					WWW www = new WWW(edItem.getString("5", string.Empty));
					StartCoroutine(GetImageUrl(www, card1.transform.GetChild(5).gameObject));


					// add su kien cho item 
					EventDelegate.Add(card1.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListennerVatPham);
					EventDelegate.Add(card1.transform.GetChild(4).GetComponent<UIButton>().onClick, clickListennerVatPham);
					EventDelegate.Add(card1.transform.GetChild(5).GetComponent<UIButton>().onClick, clickListennerVatPham);

				}


				// Reparenting changes localScale under a scaled grid, so it is reset to 1 here as
				// in reloadGird.
				card1.transform.parent = gridVatPham.transform;
				card1.transform.localScale = new Vector3(1, 1, 1);


			}
		}

		gridVatPham.GetComponent<UIGrid>().maxPerLine = maxperLine;
		gridVatPham.GetComponent<UIGrid>().repositionNow = true;

		StartCoroutine(waitDrawFrameVp());
	}
	// nhan thương
	IEnumerator waitDrawFrame1()
	{

		// Shows the guide panel together with the history grid once the rows built this frame
		// exist.
		yield return new WaitForEndOfFrame();
		PelviRexLoadView.instance.hiddenLoading();
		panelHuongdan.SetActive(true);
		gridNhanThuong.SetActive(true);
	}

	/// <summary>
	/// Builds one read-only row per exchange-history entry. The rows get an index but no click
	/// handler. An empty list instead shows panelChuaDoiThuong.
	/// </summary>
	private void reloadGirdNhanThuong(List<EsObject> listItem)
	{
		if (listItem.Count > 0)
		{
			for (int i = 0; i < listItem.Count; i++)
			{
				// tạo mỗi cái chap bài giống nhau  


				EsObject edItem = listItem[i];
				GameObject card1 = (GameObject)Instantiate(Resources.Load("pf_nhanthuong"));

				card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
				card1.transform.GetChild(1).GetComponent<UILabel>().text = edItem.getString("68", string.Empty); // ngay tao
				card1.transform.GetChild(2).GetComponent<UILabel>().text = edItem.getString("71", string.Empty);// ten nhan thuong

				// When key "27" is 1, the row's detail label shows keys "67" and "66" on two
				// lines. Any other value leaves it empty.
				if (edItem.getInteger("27", 0) == 1)
				{
					card1.transform.GetChild(3).GetComponent<UILabel>().text = "Mã thẻ : " + edItem.getString("67", string.Empty)
						+ "\nSerial thẻ :" + edItem.getString("66", string.Empty);// Thong tin khac 
				}
				else card1.transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;


				// Key "69" equal to 0, including when it is missing, shows the first status text.
				// Any other value shows the second.
				if (edItem.getInteger("69", 0) == 0)
				{
					card1.transform.GetChild(4).GetComponent<UILabel>().text = "Xét duyệt";
				}
				else
				{
					// laays trang thai thanhcong 
					card1.transform.GetChild(4).GetComponent<UILabel>().text = "Đã trả";
				}

				card1.transform.parent = gridNhanThuong.transform;
				card1.transform.localScale = new Vector3(1, 1, 1);
			}
		}
		else
		{
			panelChuaDoiThuong.SetActive(true);
		}
		// One entry per line gives a single-column list.
		int maxperLine = 1;
		gridNhanThuong.GetComponent<UIGrid>().maxPerLine = maxperLine;
		gridNhanThuong.GetComponent<UIGrid>().repositionNow = true;

		StartCoroutine(waitDrawFrame1());
	}

	/// <summary>
	/// Builds one news row per element of arrHuongDan, which must be set before the call because
	/// its Length is read directly. Each row's button stores its index and opens the detail panel
	/// through onClickListenerHuongDan.
	/// </summary>
	private void reloadGirdHuongDan()
	{
		Util.Log("reload huiong dan ");
		for (int i = 0; i < arrHuongDan.Length; i++)
		{
			EsObject edItem = arrHuongDan[i];
			GameObject card1 = (GameObject)Instantiate(Resources.Load("pf_tintuc"));

			card1.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
			card1.transform.GetChild(1).GetComponent<UILabel>().text = edItem.getString("74", string.Empty); // ngay tao
			card1.transform.GetChild(2).GetComponent<UILabel>().text = edItem.getString("73", string.Empty);// ten nhan thuong

			card1.transform.parent = gridHuongdan.transform;
			card1.transform.localScale = new Vector3(1, 1, 1);

			// add su kien onclick cho item 
			EventDelegate.Add(card1.transform.GetChild(0).GetComponent<UIButton>().onClick, onClickListenerHuongDan);

		}
		int maxperLine = 1;
		gridHuongdan.GetComponent<UIGrid>().maxPerLine = maxperLine;
		gridHuongdan.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Uses the clicked row's index to pick the entry from arrHuongDan. It fills the detail panel
	/// with key "73" as the title and key "75" as the body, the same key a 505 reply copies into
	/// lblcontent.
	/// </summary>
	public void onClickListenerHuongDan()
	{
		Util.Log("RUn onClick listener ");
		int tempButtonId = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log(tempButtonId.ToString());

		EsObject item = arrHuongDan[tempButtonId];

		panelHDDetail.SetActive(true);
		panelHDDetail.transform.GetChild(2).GetComponent<UILabel>().text = item.getString("73", string.Empty);
		panelHDDetail.transform.GetChild(4).transform.GetChild(0).GetComponent<UILabel>().text = item.getString("75", string.Empty);

	}
	// do mang bar ve
	public IEnumerator GetImageUrl(WWW www, GameObject go)
	{

		// Yielding the WWW pauses the coroutine until the download ends. If an error occurred the
		// texture is left as it was. The go test also catches a destroyed cell, because Unity's ==
		// treats destroyed objects as null.
		yield return www;
		if (www.error == null && go != null)
		{
			go.GetComponent<UITexture>().mainTexture = www.texture;
		}
	}
	#endregion

	// sự kiện click
	public void clickListenner()
	{
		// lay id chuyen quan
		int tempButtonId = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log(tempButtonId.ToString());
		// The index from reloadGird addresses listCardOut directly, so it stays correct only while
		// that list holds what the grid was built from. The entry and its key "2" name are kept
		// for clickXacNhan and for the success text in the 500 reply.
		tempEdXacNhan = GameInfo.listCardOut[tempButtonId];
		panelDoi.SetActive(true);
		// Child 3 of the confirmation panel gets a question built from the entry's key "4" amount
		// and key "2" name.
		panelDoi.transform.GetChild(3).GetComponent<UILabel>().text = "Bạn có chắc chắn muốn đổi "
			+ GameInfo.convertMoneyNum(tempEdXacNhan.getString("4", string.Empty)) + " Vàng \n lấy  gói vật phẩm "
			+ tempEdXacNhan.getString("2", string.Empty) + "?";
		tempName = tempEdXacNhan.getString("2", string.Empty);

	}

	public void clickListennerVatPham()
	{

		// lay id chuyen quan
		int tempButtonId = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log(tempButtonId.ToString());
		// Same as clickListenner, but the index addresses listItemVatPham, the list that feeds
		// gridVatPham.
		tempEdXacNhan = GameInfo.listItemVatPham[tempButtonId];
		panelDoi.SetActive(true);
		panelDoi.transform.GetChild(3).GetComponent<UILabel>().text = "Bạn có chắc chắn muốn đổi "
			+ GameInfo.convertMoneyNum(tempEdXacNhan.getString("4", string.Empty)) + " Vàng \n lấy  gói vật phẩm "
			+ tempEdXacNhan.getString("2", string.Empty) + "?";
		tempName = tempEdXacNhan.getString("2", string.Empty);

	}


	public void clickListennerChuyenKhoan()
	{

		// add popupChuyenKhoan 

		// lay giá trị chuyuen qua popup 
		int tempButtonId = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log(tempButtonId.ToString());
		// Type 3 replies are stored in listCardOut, so transfer cells index into that list.
		// Instead of opening panelDoi, this hands over to ChuyenKhoanScript and sets its static
		// item_id after setShow has already run.
		tempEdXacNhan = GameInfo.listCardOut[tempButtonId];

		ChuyenKhoanScript.instance.setShow(gameObject);

		ChuyenKhoanScript.item_id = tempEdXacNhan.getInteger("1");


	}

	/// <summary>
	/// Sends nothing until an entry has been chosen and the phone field is not exactly empty;
	/// whitespace alone passes. A success comes back as CashoutPlugin command 500, and a failure as
	/// command 4, which onError reports.
	/// </summary>
	public void clickXacNhan()
	{
		if (tempEdXacNhan != null)
		{
			if (tfSdt.GetComponent<UIInput>().value.Equals(string.Empty))
			{
				PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
			}
			else
			{
				PelviRexLoadView.instance.showLoading();
				// The second argument is always an empty string. The exchange kind comes from
				// typeXacNhan, which is whatever grid was built or selected last.
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(
					PelviRexBussinessMessage.doiTheWithEmail(typeXacNhan,
						string.Empty, tfSdt.GetComponent<UIInput>().value, tempEdXacNhan.getInteger("1")));
			}
		}
	}


	/// <summary>
	/// Highlights go1 and resets go2 and go3. The request is then chosen by go1's object name, and
	/// any other name changes only the sprites.
	/// </summary>
	public void ButtonSelectRequest(GameObject go1, GameObject go2, GameObject go3)
	{
		Debug.Log("vlivk");
		go1.GetComponent<UIButton>().normalSprite = "lg_bt2";
		go2.GetComponent<UIButton>().normalSprite = "pp_bt7";
		go3.GetComponent<UIButton>().normalSprite = "pp_bt7";

		if (go1.name == "bt_doithe")
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListCard());
		}
		else if (go1.name == "bt_doivatpham")
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListItem());
		}
		else if (go1.name == "bt_huongdan")
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(2));
		}
	}
	// send list plugin card 
	public void SendListCard()
	{
		// Selected tab gets sprite lg_bt2 and label colour 100,61,15; the other three get pp_bt7
		// and 91,91,91. The other tab handlers follow the same pattern.
		goDoiThe.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goDoiVp.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goHD.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goChuyenKhoan.GetComponent<UIButton>().normalSprite = "pp_bt7";

		goDoiThe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
		goDoiVp.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goHD.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goChuyenKhoan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

		panelHuongdan.SetActive(false);
		gridTuyen.SetActive(true);
		gridVatPham.SetActive(false);

		// add mang chua card trong ListCardOut
		if (GameInfo.listCardOut.Count > 0)
		{
			// With cards already cached, no request is sent and the grid keeps its current cells.
			// Only the exchange type is set back to 1.
			typeXacNhan = 1;
			StartCoroutine(deleteItem(GameInfo.listCardOut, 1));
		}
		else
		{
			// An empty cache triggers a fresh request, and its 502 reply rebuilds the grid.
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(
				PelviRexBussinessMessage.getListCard());
		}
	}
	public void SendListItem()
	{
		goDoiThe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goDoiVp.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goHD.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goChuyenKhoan.GetComponent<UIButton>().normalSprite = "pp_bt7";

		goDoiThe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goDoiVp.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
		goHD.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goChuyenKhoan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);


		panelHuongdan.SetActive(false);
		gridTuyen.SetActive(false);
		gridVatPham.SetActive(true);

		// add mang chua card trong ListCardOut
		if (GameInfo.listItemVatPham.Count > 0)
		{
			// A cached item list only restores the exchange type. gridVatPham is shown with
			// whatever cells it already has.
			typeXacNhan = 2;
		}
		else
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(
				PelviRexBussinessMessage.getListItem());
		}
	}

	IEnumerator deleteItem(List<EsObject> objs, int type)
	{
		yield return new WaitForEndOfFrame();
	}

	public void SendListItemChuyenKhoan()
	{
		// Unlike the card and item tabs, this handler always sends a request and switches no grids
		// itself. Grids change only when the 502 reply is handled.
		type_list = 1;

		goDoiThe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goDoiVp.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goHD.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goChuyenKhoan.GetComponent<UIButton>().normalSprite = "lg_bt2";

		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(
			PelviRexBussinessMessage.getListItemChuyenKhoan());
		/// dat lai màu text 
		goDoiThe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goDoiVp.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goHD.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goChuyenKhoan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255); ;
	}


	public void clickHuongDan()
	{
		goDoiThe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goDoiVp.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goHD.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goChuyenKhoan.GetComponent<UIButton>().normalSprite = "pp_bt7";

		goDoiThe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goDoiVp.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
		goHD.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
		goChuyenKhoan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

		panelHuongdan.SetActive(true);
		gridNhanThuong.SetActive(true);
		gridTuyen.SetActive(false);
		gridVatPham.SetActive(false);

		// Nothing is sent if history is cached or lblcontent already has text. The grid then shows
		// the rows it already holds.
		if (GameInfo.listItemNhanThuong.Count > 0)
		{
		}
		else if (lblcontent.text.Equals(string.Empty))
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(
				PelviRexBussinessMessage.getListNhanThuong());
		}
	}
	#region nhan su kien

	// Update is called once per frame
	void Update()
	{

	}

	// xử lý sự kiện từ server

	void onPluginMessageEvent(PluginMessageEvent ev)
	{
		Util.Log("onPluginMessageEvent doithuong" + ev.Parameters.ToString());
		Util.Log("Plugin Name " + ev.PluginName);
		EsObject esob = ev.Parameters;
		string _PluginName = ev.PluginName;
		// A message without "cmd" reads as 7777, which matches no case below and is ignored.
		int _cmd = esob.getInteger("cmd", 7777);
		// Key "27" selects the list kind in a 502 reply: 1 (cards) and 3 (bank transfers) fill the
		// card list and 2 fills the item list. Other values rebuild nothing.
		int type = esob.getInteger("27", 0);

		// Command 4 is handled as an error before the plugin name is checked, so it applies to
		// every plugin.
		if (_cmd == 4)
		{
			PelviRexLoadView.instance.hiddenLoading();
			onError(ev);
		}
		else
		{
			if (_PluginName.Equals("NewsPlugin"))
			{
				PelviRexLoadView.instance.hiddenLoading();
				switch (_cmd)
				{
					case 505:
						{
							EsObject[] arrData = ev.Parameters.getEsObjectArray("72", null);
							if (arrData != null && arrData.Length > 0)
							{
								// Only the first entry of the key "72" array is used. A missing or
								// empty array leaves lblcontent unchanged.
								lblcontent.text = arrData[0].getString("75", string.Empty);
							}
						}
						break;
					default:
						break;

				}
			}
			// Separate ifs rather than else-if, but the two names differ, so at most one block
			// runs for a message.
			if (_PluginName.Equals("CashoutPlugin"))
			{


				switch (_cmd)
				{
					case 500:
						{
							// lay so du cua user
							PelviRexLoadView.instance.hiddenLoading();
							// The new balance replaces User.money as a string. LateUpdate shows it
							// on the next frame, so no explicit label refresh is needed.
							User.money = esob.getString("6", string.Empty);

							panelDoi.SetActive(false);
							panelDoithanhcong.SetActive(true);
							lbDoithanhcong.text = "Chúc mừng bạn đã đổi thưởng thành công gói "
								+ tempName + ". Hãy vào phần Lịch sử đổi thưởng để theo dõi kết quả nhận thưởng.";

							// Clearing the phone field means the next confirmation requires a
							// number to be entered again.
							tfSdt.GetComponent<UIInput>().value = string.Empty;
						}
						break;

					// danh sach nhan thưởng
					case 501:
						{
							PelviRexLoadView.instance.hiddenLoading();
							// The history array is kept in GameInfo, and the list is refilled from
							// it in server order, so the row indexes match the array.
							GameInfo.arrListItemNhanThuong = ev.Parameters.getEsObjectArray("64", null);

							if (GameInfo.listItemNhanThuong.Count != 0)
							{
								GameInfo.listItemNhanThuong.Clear();
							}
							foreach (EsObject tempList in GameInfo.arrListItemNhanThuong)
							{
								GameInfo.listItemNhanThuong.Add(tempList);
							}
							// hiển thị  lịch sử đôi thưởng
							reloadGirdNhanThuong(GameInfo.listItemNhanThuong);
						}
						break;

					// list hinh thức đổi thưởng  
					case 502:
						{
							// The guide panel is hidden for every 502 reply, before the list kind
							// is checked.
							panelHuongdan.SetActive(false);
							// add mảng đổi thưởng vào list 
							if (type == 1 || type == 3)
							{

								// Card and transfer replies share listCardOut, so whichever
								// arrived last is the list that clickListenner and
								// clickListennerChuyenKhoan index into.
								GameInfo.arrListCardOut = ev.Parameters.getEsObjectArray("64", null);
								if (GameInfo.listCardOut.Count != 0)
								{
									GameInfo.listCardOut.Clear();
								}
								foreach (EsObject tempList in GameInfo.arrListCardOut)
								{
									GameInfo.listCardOut.Add(tempList);
								}
								reloadGird(GameInfo.listCardOut,
								type);
							}
							else if (type == 2)
							{

								// Item replies refill listItemVatPham, which clickListennerVatPham
								// reads by the indexes reloadGirdVatPham assigns.
								GameInfo.arrListItemVatPham = ev.Parameters.getEsObjectArray("64", null);
								if (GameInfo.listItemVatPham.Count != 0)
								{
									GameInfo.listItemVatPham.Clear();
								}
								foreach (EsObject tempList in GameInfo.arrListItemVatPham)
								{
									GameInfo.listItemVatPham.Add(tempList);
								}
								reloadGirdVatPham(GameInfo.listItemVatPham,
							   type);
							}
						}
						break;

					default:
						break;

				}
			}
		}
	}

	// xử lý lỗi data
	private void onError(PluginMessageEvent ev)
	{

		// A missing "ec" reads as 0 and falls to the generic message. Code 61 also reads "remain"
		// and formats it with GameInfo.convertMoney.
		int EC = ev.Parameters.getInteger("ec", 0); // tra ve ma loi
		switch (EC)
		{
			case 60:
				PelviRexMess.instance.setText("Đổi thưởng không thành công");
				break;
			case 61:
				PelviRexMess.instance.setText("Bạn cần phải có tối thiểu " +
					GameInfo.convertMoney(ev.Parameters.getInteger("remain", 0).ToString()) + " sau khi đổi thưởng.");
				break;
			case 62:
				PelviRexMess.instance.setText("Danh sách đổi thưởng trống.");
				break;
			case 63:
				PelviRexMess.instance.setText("Cập nhật thông tin người chơi không thành công.");
				break;
			case 64:
				PelviRexMess.instance.setText("Đổi mật khẩu không thành công");
				break;
			case 65:
				PelviRexMess.instance.setText("Mật khẩu không hợp lệ.");
				break;
			case 66:
				PelviRexMess.instance.setText("Không tìm thấy thông tin người chơi.");
				break;
			case 67:
				PelviRexMess.instance.setText("Mật khẩu trống");
				break;
			case 68:
				PelviRexMess.instance.setText("Không lây được dữ liệu từ facebook.");
				break;
			case 80:
				PelviRexMess.instance.setText("Nạp thẻ không thành công");
				break;
			case 85:
				PelviRexMess.instance.setText("Không đủ level để thực hiện đổi thưởng");
				break;
			case 86:
				PelviRexMess.instance.setText("Vượt quá giới hạn đổi thưởng trong ngày");
				break;
			case 87:
				PelviRexMess.instance.setText("Để đổi thưởng yêu cầu VIP 1 trở lên. ");
				break;
			default:
				PelviRexMess.instance.setText("Lỗi đổi thưởng. ");
				break;
		}
	}

	#endregion

	#region nut button 
	public void onClickSettings()
	{
		// Passes this screen's object to the shared settings view.
		PelviRexSetting.instance.setShow(gameObject);
	}
	public void clickHelp()
	{
		Util.Log("clickHelp ");
		gO_Help.SetActive(true);

	}
	// quay lại trang trước 
	public void back()
	{
		Util.Log("RUN BACK ");
		// Loading the previous scene destroys this object, and OnDestroy then detaches the socket
		// handlers.
		Application.LoadLevel(Save.lastScene);

	}
	#endregion

	#region  update infor user 

	/// <summary>
	/// Rewrites the balance every frame, so any change to User.money shows up on the next frame.
	/// </summary>
	void LateUpdate()
	{
		// hiển thị thông tin user lên UI
		lblMoney.text = GameInfo.convertMoneyNum(User.money);
	}

	void OnDestroy()
	{
		Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
		// The socket object outlives this screen, so the handlers must be removed here. Otherwise
		// it would keep calling into a destroyed component.
		if (goSocket != null)
		{
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -=
				new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);

			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -=
				new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
		}
	}

	#endregion


}
