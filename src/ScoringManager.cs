/*
 * Saves and reads integer scores with the ES2 library, each under its own tag in the "Scoring"
 * file; the static methods work without an instance. getScore returns the given default when
 * nothing was saved under the tag, or -1 if no default is passed.
 */
using UnityEngine;

public class ScoringManager : MonoBehaviour {
    static string m_scoreFileName = "Scoring";

    private static ScoringManager m_instance;

    void Awake()
    {
        // A newer instance takes over; the older component is disabled and destroyed, while its
        // GameObject stays.
        if(m_instance != null){
            m_instance.enabled = false;
            Destroy(m_instance);
        }
        m_instance = this;
    } 

    public static ScoringManager Instance
    {
        get
        {   
            return m_instance;  
        }
    }

    public static void setScore(string _scoreTag, int _value){
        ES2.Save(_value, m_scoreFileName+"?tag="+_scoreTag);
    }

    public static int getScore(string _scoreTag, int _defaultValue){
        if(ES2.Exists(m_scoreFileName+"?tag="+_scoreTag))
            return ES2.Load<int>(m_scoreFileName+"?tag="+_scoreTag);
        else
            return _defaultValue;
    }

    public static int getScore(string _scoreTag){
        return getScore(_scoreTag, -1);
    }
}
