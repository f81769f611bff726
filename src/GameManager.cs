/*
 * Singleton that persists across scenes and sets up Player and EnemyManager once. It switches
 * between the shop and combat scenes and ends the run by player health or wave count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int waveCounter = 4;

    public InputAction Jump;
    public InputAction Move;

    // Подсистемы
    public Player plr;
    public EnemyManager enemyManager;
    public ShopScript shopScript;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            plr.Initialize();
            enemyManager.Initialize();
        }
        else
        {
            // A second GameManager, such as one in a reloaded scene, removes itself so the first
            // one stays the only instance.
            Destroy(gameObject);
            return;
        }
    }

    public void Update()
    {
        // Health must be exactly 0 here, and the scene-name checks keep the end scene from
        // reloading every frame. Example: waveCounter 4 reaches -1 on the fifth LoadCombat.
        if (plr.currentHealth == 0 && SceneManager.GetActiveScene().name != "WINSCREEN")
        {
            SceneManager.LoadScene("WINSCREEN");
        }
            
        else if(waveCounter <= -1 && SceneManager.GetActiveScene().name != "LOSESCREEN") 
        { 
            SceneManager.LoadScene("LOSESCREEN");
        }

    }

    public void LoadShop()
    {
        plr.InShop();
        SceneManager.LoadScene("Shop");
    }
    public void LoadCombat()
    {
        waveCounter-=1;
        SceneManager.LoadScene("Combat");
    }
}
