/*
 * Runs the player of a 2D side-scroller. FixedUpdate samples the ground under the player, and
 * Update then moves the camera, holds the run speed, scales background animation by speed,
 * switches the body to static while paused and checks for game over. Trigger contacts handle
 * coins, enemies, bullets and two bonuses, all reading the shared speedTimer and IsShield state.
 * While the speed bonus runs, enemy, bullet and bonus contacts are ignored, and an active shield
 * absorbs one hit without losing health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Each unblocked enemy or bullet hit takes one point, and game over starts at zero or below.
    /// </summary>
    public float Health = 4;
    public float SpeedMove;
    /// <summary>
    /// Layers that the ground check in FixedUpdate counts as ground.
    /// </summary>
    public LayerMask WatsIsGround;

    /// <summary>
    /// Only entries 0 and 1 are used, so at least two animators must be assigned.
    /// </summary>
    public Animator[] BgAnim;
    public Transform mainCameraTransform;
    public Transform otherTranform;
    public GameObject CoinEffect;
    public GameObject EnemyEffect;
    public Transform[] Whils;
    public Animator damage;
    public GameObject speedEffect;
    public GameObject shieldEffect;


    [Space(10)]
    public SpriteRenderer HeadImage;
    public Sprite[] HeadSprite;

    public AudioSource coinSound;
    public AudioSource explosionSound;

    #region Scripts & Components & private varuables
    InterfaceManager interfaceManager;
    Rigidbody2D rigidBody;

    /// <summary>
    /// Horizontal lead added to the player's x when the camera follows: it grows toward 6 in the
    /// air and shrinks toward 0 on the ground.
    /// </summary>
    Vector2 correctCamera;
    Camera mainCam;
    Vector2 GroundCheck;

    bool IsGround;
    bool IsGameOver;
    bool IsShield;

    /// <summary>
    /// Seconds of speed bonus left. Above zero, the run speed is 20 and hits and bonuses are
    /// ignored.
    /// </summary>
    float speedTimer;
    #endregion
    private void Start()
    {
        Initialize();

    }
    private void FixedUpdate()
    {
        // The probe sits 0.35 units below the player's pivot with radius 0.1, and IsGround is true
        // if any collider on a ground layer overlaps it.
        GroundCheck = new Vector2(transform.position.x, transform.position.y - 0.35F);
        IsGround = Physics2D.OverlapCircle(GroundCheck, 0.1F, WatsIsGround);
    }
    private void Update()
    {
        CameraManager();
        PlayerMove();
        BgSpeed();
        PauseManager();
        GameOver();
    }
    void Initialize()
    {
        interfaceManager = FindObjectOfType<InterfaceManager>();
        mainCam = Camera.main;

        rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.AddForce(new Vector2(150, 150));
        // HeadSprite needs an entry at index GlobalData.CurrentPlayer, or this throws.
        HeadImage.sprite = HeadSprite[GlobalData.CurrentPlayer];
    }

    void PauseManager()
    {
        bool pause = GameManager.Pause;
        if (pause == false)
        {
            rigidBody.bodyType = RigidbodyType2D.Dynamic;
        }
        else if (pause == true)
        {
            rigidBody.bodyType = RigidbodyType2D.Static;
        }
    }
    void CameraManager()
    {
        // Only x follows the player plus the lead, and y and z are kept. A factor of 10 *
        // deltaTime at 60 fps is about 0.17, closing roughly a sixth of the gap each frame.
        Vector3 correctThisCamera = Vector3.Lerp(mainCameraTransform.transform.position, new Vector3(transform.position.x + correctCamera.x, mainCameraTransform.transform.position.y, mainCameraTransform.transform.position.z), 10 * Time.deltaTime);
        mainCameraTransform.transform.position = correctThisCamera;
        // Stops the camera from going below y = -2.
        if (mainCameraTransform.transform.position.y < -2)
        {
            mainCameraTransform.transform.position = new Vector3(mainCameraTransform.transform.position.x, -2, mainCameraTransform.transform.position.z);
        }
    }
    void PlayerMove()
    {
        // SpeedMove is overwritten here every frame (20 with the bonus, 12 without), so the
        // Inspector value has no lasting effect.
        if (speedTimer > 0)
        {
            if (SpeedMove != 20)
            {
                SpeedMove = 20;
            }
            if (speedEffect.activeSelf != true)
            {
                speedEffect.SetActive(true);
            }
            speedTimer -= Time.deltaTime;
        }
        else
        {
            if (SpeedMove != 12)
            {
                SpeedMove = 12;
            }
            if (speedEffect.activeSelf != false)
            {
                speedEffect.SetActive(false);
            }
        }

        // Caps forward velocity at SpeedMove, for example when the speed bonus ends and the speed
        // drops from 20 to 12.
        if (rigidBody.velocity.x > SpeedMove)
        {
            rigidBody.velocity = new Vector2(SpeedMove, rigidBody.velocity.y);
        }
        // In the air the lead grows 2 units per second, so from 0 it passes 6 after about 3 s, and
        // the view zooms in 0.5 per second down to size 6.
        if (IsGround == false)
        {
            if (correctCamera.x < 6)
            {
                correctCamera.x += Time.deltaTime * 2;
            }
            if (mainCam.orthographicSize > 6)
            {
                mainCam.orthographicSize -= Time.deltaTime * .5f;
            }
            else
            {
                mainCam.orthographicSize = 6;
            }
        }
        else if (IsGround == true)
        {
            // On the ground the x velocity is forced to SpeedMove for a steady run, and the view
            // zooms back out to size 7.
            rigidBody.velocity = new Vector2(SpeedMove, rigidBody.velocity.y);
            if (correctCamera.x > 0)
            {
                correctCamera.x -= Time.deltaTime;
            }
            if (mainCam.orthographicSize < 7)
            {
                mainCam.orthographicSize += Time.deltaTime * .5f;
            }
            else
            {
                mainCam.orthographicSize = 7;
            }
        }
    }
    void GameOver()
    {
        if (IsGameOver == false)
        {
            // The IsGameOver flag makes Buttons("GameOver") fire once, whether the player fell to
            // y -8 or ran out of health.
            if (transform.position.y <= -8 || Health <= 0)
            {
                interfaceManager.Buttons("GameOver");
                IsGameOver = true;
                print("Game over!");
            }
        }
    }
    public void PlayerJump()
    {
        // Jumping works only on the ground, and the force has an x part, so each jump also pushes
        // forward.
        if (IsGround != false)
        {
            rigidBody.AddForce(new Vector2(100, 100));
        }

    }
    void BgSpeed()
    {
        // Background animation speed is one tenth of forward speed, so running at 12 plays it at
        // 1.2.
        BgAnim[0].speed = rigidBody.velocity.x * 0.1f;
        BgAnim[1].speed = rigidBody.velocity.x * 0.1f;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.collider.tag)
        {
            case "Ground":
                // Rotation is free while touching Ground and frozen again on leaving it, so the
                // player can tilt with the surface but stays at a fixed angle in the air.
                rigidBody.freezeRotation = false;
                break;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        switch (collision.collider.tag)
        {
            case "Ground":
                rigidBody.freezeRotation = true;
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "Coin":
                // Coin adds to the round counter, while CoinPack adds straight to the global
                // GlobalData.Coin.
                interfaceManager.RoundCoin += 1;
                GameObject deleteCoin = collision.gameObject;
                GameObject effectCoin = Instantiate(CoinEffect, deleteCoin.transform.position, Quaternion.identity);
                Destroy(deleteCoin);
                Destroy(effectCoin, 0.25F);
                coinSound.Play();
                break;
            case "CoinPack":
                GlobalData.Coin += 1;
                GameObject deleteCoins = collision.gameObject;
                GameObject EffectCoin = Instantiate(CoinEffect, deleteCoins.transform.position, Quaternion.identity);
                Destroy(deleteCoins);
                Destroy(EffectCoin, 0.25F);
                coinSound.Play();
                break;
            case "Enemy":
                // The order matters: the speed bonus is checked first, and then the shield. A
                // shielded hit breaks the shield, costs no health and leaves the enemy in place.
                if (speedTimer > 0)
                {
                    return;
                }

                if (IsShield == true)
                {
                    IsShield = false;
                    StartCoroutine(CloseShield());
                    return;
                } 
                
                Health -= 1;
                GameObject deleteEnemy = collision.gameObject;
                GameObject effectEnemy = Instantiate(EnemyEffect, deleteEnemy.transform.position, Quaternion.identity);
                Destroy(deleteEnemy);
                Destroy(effectEnemy, 0.45F);
                damage.Play("damage");
                explosionSound.Play();
                break;
            // Either bonus is skipped and left in the scene while the speed bonus or a shield is
            // active.
            case "Bonus speed":
                if (speedTimer > 0)
                {
                    return;
                }
                if (IsShield == true)
                {
                    return;
                }

                Destroy(collision.gameObject);
                speedTimer = 5F;
                break;
            case "Bonus shield":
                if (speedTimer > 0)
                {
                    return;
                }
                if (IsShield == true)
                {
                    return;
                }

                Destroy(collision.gameObject);
                shieldEffect.SetActive(true);
                shieldEffect.GetComponent<Animator>().Play("Shild bonus");
                // CloseShield reads IsShield after its delay, so setting it here keeps a newly
                // picked-up shield visible.
                IsShield = true;
                break;
            case "Bullet":

                if (speedTimer > 0)
                {
                    return;
                }
                if (IsShield == true)
                {
                    IsShield = false;
                    StartCoroutine(CloseShield());
                    return;
                }

                Health -= 1;
                damage.Play("damage");
                // The bullet effect spawns at the player's position, and the bullet object itself
                // is not destroyed here.
                GameObject effectBullet = Instantiate(EnemyEffect, transform.position, Quaternion.identity);
                Destroy(effectBullet, 0.45F);
                explosionSound.Play();
                break;
        }


    }
    /// <summary>
    /// This plays the break animation, then hides the shield after 0.25 s unless a new one was
    /// picked up meanwhile.
    /// </summary>
    IEnumerator CloseShield()
    {
        shieldEffect.GetComponent<Animator>().Play("Shild bonus crash");
        yield return new WaitForSeconds(0.25f);
        shieldEffect.SetActive(IsShield);
    }
}
