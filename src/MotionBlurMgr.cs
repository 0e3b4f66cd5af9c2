/// <summary>
/// 动态模糊: on while at least one open has not been closed, so overlapping buffs keep it on.
/// </summary>
public class MotionBlurMgr : ManagerBase
{
	public static readonly MotionBlurMgr Instance = new MotionBlurMgr();

	private int m_OpenCount;

	public override void Init()
	{
		base.Init();
		m_OpenCount = 0;
	}

	public bool IsOpen
	{
		get { return m_OpenCount > 0; }
	}

	public void OpenMotionBlur()
	{
		m_OpenCount++;
	}

	public void CloseMotionBlur()
	{
		if (m_OpenCount > 0)
		{
			m_OpenCount--;
		}
	}
}
