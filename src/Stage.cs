/*
 * Builds the level from segment prefabs. Generate lays down one start segment, then one first
 * segment, then one repeat segment, and GenerateRepeat adds more repeat segments later. Each
 * segment's "platformAuto" children become floaters on the child Platform, which tracks where the
 * next piece goes. Its "blocks" children become ground decorations on the child BlockManager. Both
 * child components are looked up in Start, so generating before Start has run has no Platform or
 * BlockManager to work with.
 */
using UnityEngine;

public class Stage : MonoBehaviour {
    [SerializeField]
    private GameObject[] m_Starts;
    [SerializeField]
    private GameObject[] m_Segments1;
    [SerializeField]
    private GameObject[] m_RepeatSegments;
	private Platform m_Platform;
	private BlockManager m_BlockManager;

	// Use this for initialization
	void Start () {
		m_Platform = this.GetComponentInChildren<Platform>();
		m_BlockManager = this.GetComponentInChildren<BlockManager>();
	}

	/// <summary>
	/// An empty start or first array is skipped, so a level can begin straight with a repeat
	/// segment.
	/// </summary>
	public void Generate()
	{
		GameObject segment = GetStart ();
		if (segment) {
			ConcatSegment(segment);
		}

		segment = GetFirst ();
		if (segment) {
			ConcatSegment(segment);
		}
		GenerateRepeat ();
	}

	public void GenerateRepeat()
	{
		GameObject segment = GetRepeat ();
		if (segment) {
			ConcatSegment (segment);
		}
		else{
			// With no repeat segments configured, the Platform's own random generation extends the
			// level instead.
			m_Platform.RandomGenerate();
		}
	}

	private void ConcatSegment(GameObject segment)
	{
		Transform segmentTransform = segment.GetComponent<Transform>();
		Transform platformList = segmentTransform.FindChild("platformAuto");
		Transform blockList = segmentTransform.FindChild("blocks");

		// Taken before any floater is added, so every decoration in the segment is placed from
		// where this segment began, not from where its platforms end.
		Vector2 originGeneratePos = m_Platform.generatePos;

		Transform currentModel = null;

		//generate platform
		float prePosX = 0.0f;
		float preGeneratePosX = 0.0f;
		// Children are read in order, so the horizontal spacing follows their order in the prefab
		// hierarchy.
		for (int i =0;i < platformList.childCount; ++i) {
			preGeneratePosX = m_Platform.generatePos.x;
			currentModel = platformList.GetChild (i);
			// The gap is this child's x minus the previous child's x, and the first child uses its
			// own x. For example, children at 0, 3 and 7 give gaps 0, 3 and 4. The last argument
			// is true only for the segment's final child.
			GameObject floater = m_Platform.AddFloater( currentModel.gameObject, currentModel.localPosition.x - prePosX, i == platformList.childCount - 1);
			Vector2 floaterSize = Platform.GetFloaterSize(floater);

            // The reward range runs from the generate x before this floater to the generate x
            // after it, pulled in by half the floater's width at each end. For example, a step
            // from 10 to 14 with width 2 gives 11 to 13.
            float halfFloatWidthFromPreGene = floaterSize.x / 2;
            if (m_Platform.rewardManager.NeedGenerateReward(m_Platform.startIndex))
            {
                m_Platform.rewardManager.AddReward(preGeneratePosX + halfFloatWidthFromPreGene, m_Platform.generatePos.x - halfFloatWidthFromPreGene);
            }

            // The tip's x is the midpoint between the inset start of this floater's range and the
            // floater's x, the segment's origin plus the prefab child's local x.
            m_Platform.dieTipManager.CheckDieTip(m_Platform.startIndex, new Vector3((preGeneratePosX + halfFloatWidthFromPreGene + originGeneratePos.x + currentModel.localPosition.x) / 2, 0, 0));
            prePosX = currentModel.localPosition.x;
		}

		//generate decoration
		Transform decoration = null;
		for (int i =0; i < blockList.childCount; ++i) {
			decoration =blockList.GetChild (i);
			// Each decoration keeps its local x offset from the segment origin and is placed at
			// the origin's y.
			m_BlockManager.AddGroundBlock( decoration.gameObject, originGeneratePos + new Vector2(decoration.localPosition.x, 0));
		}
	}

	/// <summary>
	/// Returns null when empty and picks uniformly at random otherwise, since Random.Range with
	/// ints excludes the upper bound. GetFirst and GetRepeat follow the same rule for their arrays.
	/// </summary>
	private GameObject GetStart()
	{
		if (m_Starts.Length == 0) {
			return null;	
		}
		else if (m_Starts.Length == 1) {
			return m_Starts[0];
		}
		else{
			int index = UnityEngine.Random.Range(0, m_Starts.Length);
			return m_Starts[index];
		}
	}

	private GameObject GetFirst()
	{
		if (m_Segments1.Length == 0) {
			return null;	
		}
		else if (m_Segments1.Length == 1) {
			return m_Segments1[0];
		}
		else
		{
			int index = UnityEngine.Random.Range(0, m_Segments1.Length);
			return m_Segments1[index];
		}
	}

	private GameObject GetRepeat()
	{
		if (m_RepeatSegments.Length == 0) {
			return null;	
		}
		else if (m_RepeatSegments.Length == 1) {
			return m_RepeatSegments[0];
		}
		else
		{
			int index = UnityEngine.Random.Range(0, m_RepeatSegments.Length);
			return m_RepeatSegments[index];
		}
	}


}
