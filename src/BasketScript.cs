/*
 * Turns a ball passing down through the basket trigger into a scored pass. OnTriggerEnter2D
 * records whether the ball came in on the side that transform.up points to, and OnTriggerExit2D
 * calls Pass when that ball leaves on the opposite side. Perfect starts true and OnRimTouch clears
 * it; Update sets it back once the player who touched the rim moves more than
 * DistanceFromPlayerToReset away. Pass shuts the basket's colliders, plays animations, destroys
 * ObjectsToHide, raises the perfect, coin and rim-explosion events and then deactivates the
 * basket.
 */
using UnityEngine;

public class BasketScript : MonoBehaviour
{

    [HideInInspector]
    public GameObject player;
    [SerializeField]
    Animation anim;
    [SerializeField]
    public Collider2D collider;

    [SerializeField]
    Animation[] ObjectsToAnimate;
    [Header ("Modify down here")]
    [SerializeField]
    int DistanceFromPlayerToReset = 2;
    [SerializeField]
    GameObject[] ObjectsToHide;
    [SerializeField]
    Texture explosionMat;

    bool Perfect;
    bool fromAbove;

    void Awake()
    {
        Perfect = true;
    }
    public void Pass()
    {

        if (GameManager.Instance != null)
        {

            // In ThreePointLimit mode a pass while canScore is false returns before anything is
            // disabled, so the basket stays live.
            if (GameManager.Instance.currentLevel.currentGameplay == PlayerType.ThreePointLimit)
            {
                if (((DefaultPlayer)GameManager.Instance.playerManager.currentPlayer).canScore == false)
                {
                    return;
                }

                EventManager.Instance.SendOnThreePointLimit(false);

            }
        }

        // Disabling the trigger first keeps one ball from scoring this basket twice.
        collider.enabled = false;

        if (anim != null)
        {
            anim.Play();
        }

        for (int i = 0; i < ObjectsToAnimate.Length; i++)
        {
            ObjectsToAnimate[i].Play();
        }

        for (int i = 0; i < ObjectsToHide.Length; i++)
        {
            Destroy(ObjectsToHide[i]);
        }

        // ObjectsToAnimate needs at least one entry, because its first element's BoxCollider2D
        // children are looked up here.
        BoxCollider2D[] childrentColliders = ObjectsToAnimate[0].gameObject.GetComponentsInChildren<BoxCollider2D>();

        foreach (var item in childrentColliders)
        {
            item.enabled = false;
        }
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.currentLevel.currentGameplay == PlayerType.FlappyPlayer)
            {
                // A FlappyPlayer's own isPerfect replaces whatever the rim contact set.
                Perfect = ((FlappyPlayer)GameManager.Instance.playerManager.currentPlayer).isPerfect;
            }
        }

        if (GameManager.Instance != null && GameManager.Instance.CanVibrate)
        {
            Handheld.Vibrate();
        }
        EventManager.Instance.SendPlayerPerfect(Perfect);
        EventManager.Instance.SendPlayerCoinEvent(GameManager.Instance.playerManager.coinMultiplier);
        // explosionMat only chooses between the skin's blue and rim explosion textures; its own
        // texture is not sent.
        if (explosionMat == null)
        {
            EventManager.Instance.SendOnRimExplode(transform.position, GameManager.Instance.playerManager.playerSkins[GameManager.Instance.playerManager.currentSkin].blueExplosionTexture);
        }
        else
        {
            EventManager.Instance.SendOnRimExplode(transform.position, GameManager.Instance.playerManager.playerSkins[GameManager.Instance.playerManager.currentSkin].rimExplosionTexture);
        }
        gameObject.SetActive(false);


    }

    /// <summary>
    /// Storing the player lets Update watch its distance and restore Perfect later.
    /// </summary>
    public void OnRimTouch(GameObject _player)
    {
        player = _player;
        Perfect = false;
    }
    void Update()
    {

        if (player != null)
        {
            // With the default of 2, a player 2.5 units away resets Perfect, while one at exactly
            // 2 does not.
            if (Vector2.Distance(player.transform.position, transform.position) > DistanceFromPlayerToReset)
            {
                Perfect = true;
                player = null;
            }
        }

    }

    void OnTriggerEnter2D(Collider2D _other)
    {

        if (_other.tag == "ball")
        {
            float angle = GetDirectionsAngle(transform.up, _other.transform.position - transform.position);

            // Angles from 270 to 90 through 0 mean the ball is on the up side, with exact sideways
            // counted as up.
            fromAbove = 270f <= angle || angle <= 90f;

        }

    }

    void OnTriggerExit2D(Collider2D _other)
    {

        if (_other.tag == "ball" && fromAbove == true)
        {
            float angle = GetDirectionsAngle(transform.up, _other.transform.position - transform.position);

            // Both bounds are strict, so a ball leaving exactly sideways at 90 or 270 is not
            // counted as passing below.
            if (270f > angle && angle > 90f)
            {


                if (GameManager.Instance != null)
                {
                    if (GameManager.Instance.currentLevel.currentGameplay == PlayerType.ThreePointLimit)
                    {
                        if (((DefaultPlayer)GameManager.Instance.playerManager.currentPlayer).canScore == true)
                        {
                            Pass();
                            return;
                        }

                        EventManager.Instance.SendUnderpassEvent();
                        return;

                    }

                }

                Pass();
            }

        }

    }

    /// <summary>
    /// Returns the angle from the basket's up to the ball direction, 0 to 360, going clockwise.
    /// Vector2.Angle gives only 0 to 180, so a positive cross z marks a counterclockwise direction
    /// and flips it to 360 minus the angle. With up (0,1): the direction (1,0) gives cross z -1 and
    /// stays 90; the direction (-1,0) gives cross z 1 and becomes 270; straight down is 180.
    /// </summary>
    float GetDirectionsAngle(Vector3 _basketUp, Vector3 _ballBasketDir)
    {
        Vector2 up2D = _basketUp;
        Vector2 basketBallDir2D = _ballBasketDir;

        float angle = Vector2.Angle(up2D, basketBallDir2D);

        Vector3 cross = Vector3.Cross(up2D, basketBallDir2D);
        if (cross.z > 0)
        {
            angle = 360 - angle;
        }

        return angle;
    }
}
