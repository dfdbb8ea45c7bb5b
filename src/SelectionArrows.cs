/*
 * Forwards clicks on this button to the EventManager call matching selType, passing which player
 * the arrow belongs to and its direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionArrows : MonoBehaviour
{
	public enum SelectorType {Group, Team, Formation, Stadium}
	public SelectorType selType;
    public bool isPlayerOne;
    public bool isRight;

    /// <summary>
    /// Adding here and removing in OnDisable keeps exactly one listener while enabled, so toggling
    /// the object never stacks duplicate calls; a Button must be on this GameObject.
    /// </summary>
    void OnEnable()
    {
		GetComponent<Button>().onClick.AddListener(LaunchEvent);
    }
    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(LaunchEvent);
    }

    public void LaunchEvent(){
		switch(selType){
			case (SelectorType.Group):
				EventManager.CallGroupArrowClicked(isPlayerOne,isRight);
				break;
			case (SelectorType.Team):
				EventManager.CallTeamArrowClicked(isPlayerOne,isRight);
				break;
			case (SelectorType.Formation):
				EventManager.CallFormArrowClicked(isPlayerOne,isRight);
				break;
			case (SelectorType.Stadium):
				EventManager.CallStadiumArrowClicked(isPlayerOne,isRight);
				break;
		}
    }
}
