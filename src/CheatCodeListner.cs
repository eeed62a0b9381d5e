using UnityEngine;
using System.Collections.Generic;

// ---------------------------------------------------------------------------------

// Listens for a key combination in cheatList to happen in sequence
// typing a complete sequence fires CheatCodeHandlerEvent with that cheat

// ---------------------------------------------------------------------------------

public class CheatCodeListner : MonoBehaviour {

	public enum Cheat
	{
		GOD,
		BOMBS,
		RUSSIAN
	};
	
    public delegate void CheatCodeHandler(Cheat cheat);
    public static event CheatCodeHandler CheatCodeHandlerEvent;
	
	
	public Dictionary<Cheat, List<KeyCode>> cheatList = new Dictionary<Cheat, List<KeyCode>>();
	private bool m_waitingForCheat = false;
	private int m_currentKeyIndex = 0;
	private List<Cheat> m_currentInspectCheats = new List<Cheat>();

	public void Start(){
		// Every code starts with Z, B, so one press of Z puts all three cheats under inspection at
		// once.
		cheatList.Add (Cheat.GOD, new List<KeyCode>(){ KeyCode.Z, KeyCode.B, KeyCode.G, KeyCode.O, KeyCode.D});
		cheatList.Add (Cheat.BOMBS, new List<KeyCode>(){ KeyCode.Z, KeyCode.B, KeyCode.K, KeyCode.A, KeyCode.B, KeyCode.O, KeyCode.O, KeyCode.M});
		cheatList.Add (Cheat.RUSSIAN, new List<KeyCode>(){ KeyCode.Z, KeyCode.B, KeyCode.R, KeyCode.R});
	}
	
	
	List<Cheat> cheatsToRemove = new List<Cheat>();
	
	void Update(){
		
		
		if(!m_waitingForCheat){
			foreach (KeyValuePair<Cheat, List<KeyCode>> cheat in cheatList){
				if(Input.GetKeyDown(cheat.Value[0])){
					m_currentInspectCheats.Add(cheat.Key);
					m_waitingForCheat = true;
					// One index serves all candidates, which advance together. A wrong key drops a
					// candidate rather than rewinding it.
					m_currentKeyIndex = 1; // next key
				}
			}
		}
		else if(m_waitingForCheat){
		
			bool m_iterateKeyIndex = false;
			bool cheatComplete = false;
			
			foreach(Cheat c in m_currentInspectCheats){
				
				if(Input.GetKeyDown(cheatList[c][m_currentKeyIndex] )){
					
					// True when the matched key was the last one, e.g. RUSSIAN has 4 keys and
					// completes when index 3 matches.
					if(cheatList[c].Count <= m_currentKeyIndex + 1){
						// reached the last key, success!
						if(CheatCodeHandlerEvent != null){
							// fire off cheat event
							CheatCodeHandlerEvent(c);
						}
						cheatComplete = true;
					}
					else {
						// matches, continue
						m_iterateKeyIndex = true;		
					}
				}
				else if(Input.anyKeyDown){
					// wrong key pressed, stop inspecting this cheat
					cheatsToRemove.Add (c);
				}
			}
			
			// clear any inspected cheats we may have incorrectly matched during key combonations
			foreach(Cheat c in cheatsToRemove){
				// Removal is deferred because the list cannot change while it is being enumerated.
				m_currentInspectCheats.Remove (c);
			}
			
			cheatsToRemove.Clear ();
			
			if(m_iterateKeyIndex)
				m_currentKeyIndex ++;
			// A completed cheat ends inspection of all other candidates too.
			if(cheatComplete)
				reset ();
			if(m_currentInspectCheats.Count == 0)
				reset ();
			
		}
	}
	
	void reset(){
		m_currentInspectCheats.Clear ();
		m_currentKeyIndex = 0;
		m_waitingForCheat = false;
	}
	
}
