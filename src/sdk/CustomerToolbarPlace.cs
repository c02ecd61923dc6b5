namespace sdk
{
	public enum CustomerToolbarPlace
	{

		QUICK_SDK_TOOLBAR_TOP_LEFT = 1,//左上角
		QUICK_SDK_TOOLBAR_TOP_RIGHT = 2,//右上角
		QUICK_SDK_TOOLBAR_MID_LEFT = 3,//左中
		QUICK_SDK_TOOLBAR_MID_RIGHT = 4,//右中
		QUICK_SDK_TOOLBAR_BOT_LEFT = 5,//左下
		QUICK_SDK_TOOLBAR_BOT_RIGHT = 6//右下
	}

}
