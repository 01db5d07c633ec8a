/*
 * Shrinks a health bar's horizontal scale each time a soldier bullet hits the player and hides the
 * bar if a hit arrives after the game is over. It listens to the broadcaster's soldier-bullet
 * event from OnEnable until OnDestroy. Update sets the bar back to full width whenever player
 * health equals total health.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

    Renderer renderer;
    private ENEMY_TYPE enemyType;
    // Use this for initialization
    void Start()
    {
        renderer = gameObject.GetComponent<Renderer>();
       
        
            
    }
    void OnEnable()
    {
        // The handler is removed in OnDestroy, so it stays registered across disable and enable
        // cycles until the object is destroyed.
        EventBroadcaster.SoldierBulletCollidingPlayerEvent += ManageHealthBarSoldierBullet;
        Debug.Log("On enable SoldierBulletCollidingPlayerEvent");
    }
    void OnDestroy()
    {
        EventBroadcaster.SoldierBulletCollidingPlayerEvent -= ManageHealthBarSoldierBullet;
    }
    // Update is called once per frame
    void Update()
    {
        // This check runs every frame, so refilling health alone is enough to reset the bar's
        // scale to 1.
        if (Constants.PlayerHealth == Constants.playerTotalHealth)
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }


    void ManageHealthBarSoldierBullet()
    {
        enemyType = ENEMY_TYPE.ENEMY_SOLDIER;
        ManageHealthBar();
    }

    public void ManageHealthBar()
    {
        Debug.Log("Coming Here");
        float damage = 0f;
            // Each hit removes the hit factor's share of total health from the x scale.
            damage = Constants.SoldierBulletHitPlayerHealthFactor / Constants.playerTotalHealth;

        if (gameObject)
        {
            if (!Constants.isGameOver)
                gameObject.transform.localScale += new Vector3(-damage, 0, 0);
            else
                gameObject.SetActive(false);

        }
      }
}
