/*
 * Numbers each game screen with a fixed value, from the main screen at 0 to UNKNOWN_UI at 9.
 */
using ND;


public enum EUI
{
	MAIN_UI							=	0,		//游戏主界面
	IN_GAME_UI						=	1 ,		//游戏中
	PAUSE_GAME_UI					=	2,		//游戏暂停界面
	GAME_OVER_UI					=	3,		//游戏结束
	GOLD_STORE_UI					=	4,		//金币商店界面
	CHARACTER_LIST_UI				=	5,		//角色界面
	FREE_GIFT_UI					=	6,		//免费大奖界面
	REVIVE_UI						=	7,		//复活界面
	CAPTURE_UI						=	8 ,		//捕获界面
	UNKNOWN_UI						=	9 ,
}
