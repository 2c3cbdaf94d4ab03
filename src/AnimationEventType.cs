/// <summary>
/// Animation event kinds: playback starting (1) and playback finished (2).
/// </summary>
public enum AnimationEventType
{
	AnimationStart					=	1,			//动画开始播放
	AnimationComplete				=	2,			//动画播放完成
}
