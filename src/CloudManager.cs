/*
 * Spawns cloud prefabs at the right edge of the camera view on a random timer and destroys them
 * once they have drifted past the left edge. Update advances the timer, calls CreateClound when it
 * expires, then scans both cloud collections through IsOutCamera. Big clouds go into a queue and
 * small clouds into a list, so each kind is removed in its own way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudManager : MonoBehaviour {

    [SerializeField]
    private GameObject m_BigCloud;
    [SerializeField]
    private GameObject m_SmallCloud;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private float m_CloudAppearDurationMin = 6;
    [SerializeField]
    private float m_CloudAppearDurationMax = 8;
    /// <summary>
    /// Starting at 5 against a 6–8 second interval brings the first cloud 1–3 seconds after start,
    /// not a full interval later.
    /// </summary>
    [SerializeField]
    private float m_Elapsed = 5;
    private ArrayList m_Clouds = new ArrayList();
    private Queue m_BigClouds = new Queue();
    private float m_Duration;
    private Transform m_Transform;

	 void Start () {
        m_Duration = Random.Range(m_CloudAppearDurationMin, m_CloudAppearDurationMax);
        m_Transform = GetComponent<Transform>();
	}
	
	 void Update () {
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed >= m_Duration)
        {
            // A new random wait is drawn for every cloud, so spacing varies each time.
            m_Duration = Random.Range(m_CloudAppearDurationMin, m_CloudAppearDurationMax);
            m_Elapsed = 0;
            CreateClound();
        }
        

        // smallCloud destroy
        if (m_Clouds.Count > 0)
        {
            GameObject cloud = null;
            // Walking backwards keeps RemoveAt from shifting clouds that have not been checked
            // yet.
            for (int i = m_Clouds.Count - 1; i >= 0; i--)
            {
                cloud = m_Clouds[i] as GameObject;
                if (IsOutCamera(cloud))
                {
                    m_Clouds.RemoveAt(i);
                    Destroy(cloud);
                }
            }
        }

        // bigCloud destroy
        if (m_BigClouds.Count > 0)
        {
            GameObject cloud = null;
            // Only the front of the queue is checked, and checking stops at the first big cloud
            // still in view, so it relies on big clouds leaving in spawn order.
            for (int i = 0; i < m_BigClouds.Count; i++)
            {
                cloud = m_BigClouds.Peek() as GameObject;
                if (IsOutCamera(cloud))
                {
                    m_BigClouds.Dequeue();
                    Destroy(cloud);
                }
                else
                {
                    break;
                }
            }
            
        }

	}

    void CreateClound()
    {
        // The integer overload returns 1–99, so 61–99 (39 values) gives a big cloud and 31–60 and
        // 1–30 (30 values each) give the two small kinds.
        int num = Random.Range(1, 100);
        if (num > 60)
        {
            // Viewport x = 1 is the right edge of the view; y and z are replaced next.
            Vector3 pos = m_Camera.ViewportToWorldPoint(new Vector3(1, 0, 0));
            pos.y = -1.28f;
            pos.z = 0;
            GameObject cloud1 = Instantiate(m_BigCloud, pos, Quaternion.identity) as GameObject;
            cloud1.transform.SetParent(m_Transform);

            //加入bigcloud裡面
            m_BigClouds.Enqueue(cloud1);
        }
        else if (num > 30)
        {
            Vector3 pos = m_Camera.ViewportToWorldPoint(new Vector3(1, 0, 0));
            pos.y = 2f;
            pos.z = 0;
            GameObject cloud2 = Instantiate(m_SmallCloud, pos, Quaternion.identity) as GameObject;
            cloud2.transform.SetParent(m_Transform);

            m_Clouds.Add(cloud2);
        }
        else
        {
            Vector3 pos = m_Camera.ViewportToWorldPoint(new Vector3(1, 0, 0));
            pos.y = 3.83f;
            pos.z = 0;
            GameObject cloud3 = Instantiate(m_SmallCloud, pos, Quaternion.identity) as GameObject;
            cloud3.GetComponent<Cloud>().speed *= 0.8f;
            cloud3.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            cloud3.transform.SetParent(m_Transform);

            m_Clouds.Add(cloud3);
        }
        
    }

    /// <summary>
    /// The position is moved right by the sprite's width before conversion, so a viewport x below 0
    /// means that point is past the left edge. Objects without a SpriteRenderer are tested by
    /// position alone.
    /// </summary>
    bool IsOutCamera(GameObject cloud)
    {
        Vector3 pos = cloud.transform.position;
        SpriteRenderer sr = cloud.GetComponent<SpriteRenderer>();
        if (sr)
        {
            pos.x += sr.sprite.bounds.size.x;
        }

        Vector3 cameraPos = m_Camera.WorldToViewportPoint(pos);
        return cameraPos.x < 0;
    }
}
