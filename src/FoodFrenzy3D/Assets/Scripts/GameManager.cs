/*
 * Holds the current screen state in one instance that lasts across scene loads. Change_State only
 * records the value and does nothing else, and a duplicate instance destroys itself in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    // Scene's states
    public enum GameState {
        PrivacyPolicyScreen,
        PolicyStatementScreen,
        HomeScreen,
        ObjectSelectionScreen,
        Gameplay,
        ExitScreen
    };
    public GameState gameState;

    public static GameManager instance;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Change_State(GameState gs)
    {
        gameState = gs;
    }
}
