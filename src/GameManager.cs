/*
 * Keeps an endless track of ground platforms by moving a fixed pool of platforms, in round-robin
 * order, to just ahead of the player, sometimes with one or two upper platforms above a long gap.
 * Update runs three steps each frame: it fires edge-of-camera shots, checks whether a new platform
 * is needed, and syncs the fps text and sound sources. Each platform placed has its
 * PlatformManager cleared and refilled. Pause is a static flag that InterfaceManager sets. Shots
 * only start once InterfaceManager's publicDist passes 250.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public GameObject Player;

    public List<GameObject> Platforms = new List<GameObject>();
    public List<GameObject> UpperPlatforms = new List<GameObject>();
    /// <summary>
    /// Gap in world units before the next ground platform. After any gap of 3 or more it is reset
    /// to 2; otherwise it is redrawn between 2 and 10.
    /// </summary>
    float _distanceBetweenPlatforms = 2f;
    /// <summary>
    /// Round-robin index into Platforms; the platform at this index is the next one moved to the
    /// end of the track.
    /// </summary>
    private int numberNextPlatform = 0;
    private int numberUpperPlatform = 0;
    /// <summary>
    /// X position for the next ground platform's origin. It is zero only before the first
    /// placement, which GeneratorTrack treats as the start of the track.
    /// </summary>
    Vector2 nextPos = Vector2.zero;
    private int CountOld=0;

    [Space(10)]

    public Text fpsText;
    float[] AllDist = new float[5];

    public AudioListener listner;
    public AudioSource[] AllSound;

    public GameObject Warning;
    public GameObject Bullet;
    /// <summary>
    /// Static so InterfaceManager can set it; it survives scene reloads, which is why Awake resets
    /// it.
    /// </summary>
    public static bool Pause;
    float timerShoot;
    bool isShoot = false;

    GameObject oldCurrentPlatform, currentPlatform;
    Camera mainCam;
    InterfaceManager interManager;

    GameObject _bullet;
    float fps;

    void Awake()
    {
        Application.targetFrameRate = 30;

        currentPlatform = Platforms[0];
        oldCurrentPlatform = currentPlatform;
        mainCam = Camera.main;
        interManager = FindObjectOfType<InterfaceManager>();

        if (Pause) Pause = false;
    }


    void Start()
    {
        GeneratorTrack(5);
    }

    void Update()
    {
        ShootEdgeCamera();
        GenerateNextPlatform();
        // Example: a deltaTime of 0.04 shows "25".
        fpsText.text = (1.0f / Time.deltaTime).ToString("00");

        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
            print("Delete all data");
        }

        for (int c = 0; c < AllSound.Length; c++)
        {
            AllSound[c].enabled = GlobalData.MusicOn;
        }

    }

    void GeneratorTrack(int Count)
    {
        int c = 0;

        while (c < Count)
        {
            GameObject _plat = Platforms[numberNextPlatform];

            if (nextPos.Equals(Vector2.zero))
            {
                _plat.transform.position = new Vector2(0f, -4.5f);
            }
            else
            {
                _plat.transform.position = nextPos;
            }

            // Example: a platform at x 0 with sprite width 10 and gap 2 puts the next one at x 12;
            // y stays -4.5.
            nextPos = new Vector2(_plat.GetComponent<SpriteRenderer>().sprite.bounds.size.x + _plat.transform.position.x + _distanceBetweenPlatforms, -4.5f);

            c++;
            numberNextPlatform++;

            _plat.GetComponent<PlatformManager>().ClearObject();
            _plat.GetComponent<PlatformManager>().InitializeObject();

            // The gap just used is at least 3, so one or two upper platforms go at y -2 over this
            // platform's centre, and the next gap is forced back to 2.
            if (_distanceBetweenPlatforms >= 3f)
            {
                GenenerateUpperPlatforms(Random.Range(1, 3), new Vector2((_plat.GetComponent<SpriteRenderer>().sprite.bounds.size.x * 0.5f) + _plat.transform.position.x, -2));
                _distanceBetweenPlatforms = 2f;
            }
            else
            {
                _distanceBetweenPlatforms = Random.Range(2f, 10f);
            }

            if (numberNextPlatform.Equals(Platforms.Count))
            {
                numberNextPlatform = 0;
            }
        }
    }

    void GenenerateUpperPlatforms(int Count, Vector2 pos)
    {
        int c = 0;

        while (!c.Equals(Count))
        {
            GameObject _plat = UpperPlatforms[numberUpperPlatform];

            if (c.Equals(0))
            {
                _plat.transform.position = pos;
            }
            else
            {
                _plat.transform.position = new Vector2(pos.x + _plat.GetComponent<SpriteRenderer>().sprite.bounds.size.x + 2f, pos.y);
            }

            c++; numberUpperPlatform++;
            _plat.GetComponent<PlatformManager>().ClearObject();
            _plat.GetComponent<PlatformManager>().InitializeObject();

            if (numberUpperPlatform.Equals(UpperPlatforms.Count))
            {
                numberUpperPlatform = 0;
            }
        }

    }

    void GenerateNextPlatform()
    {
        for (int c = 0; c < Platforms.Count; c++)
        {
            // Only x counts. Min is taken over the whole array, so entries later in this loop
            // still hold last frame's distances.
            AllDist[c] = Vector2.Distance(new Vector2(Player.transform.position.x, 0), new Vector2(Platforms[c].transform.position.x, 0));

            if (AllDist[c].Equals(AllDist.Min()))
            {
                currentPlatform = Platforms[c];
            }

            // Once the nearest platform changes and the player is within 0.5 of its x, one
            // platform is moved ahead. Updating oldCurrentPlatform stops this firing again until
            // the nearest platform next changes.
            if (currentPlatform != oldCurrentPlatform && AllDist.Min() <= 0.5f)
            {
                GeneratorTrack(1);
                oldCurrentPlatform = currentPlatform;
            }
        }
    }

    void ShootEdgeCamera()
    {
        if (Pause) return;

        // The countdown only runs while the distance InterfaceManager publishes each frame is
        // beyond 250.
        if (interManager.publicDist > 250f)
        {
            timerShoot -= Time.deltaTime;

            if (timerShoot <= 0)
            {
                StartCoroutine(Shoot(Player.transform.position.y));
                // Int overload, so 5 or 6 seconds. The timer resets even when a warning is already
                // running and Shoot does nothing.
                timerShoot = Random.Range(5, 7);
            }
        }

        if (Warning.activeSelf)
        {
            // Keeps the warning at x = orthographicSize × 1.65 in local space; for example, size 5
            // gives 8.25.
            Warning.transform.localPosition = new Vector3(mainCam.orthographicSize * 1.65f, Warning.transform.localPosition.y, 10);
        }

        if (_bullet != null)
        {
            // Moves 0.1 units left per Update. After Destroy the reference compares equal to null,
            // and movement stops.
            _bullet.transform.Translate(new Vector2(-0.1f, 0f));
        }

    }

    IEnumerator Shoot(float posY)
    {
        // isShoot blocks overlapping shots. A warning shows for 3 seconds, then one bullet spawns
        // at its position and lives 2.5 seconds.
        if (!isShoot)
        {
            Warning.SetActive(true);
            Warning.transform.localPosition = new Vector3(mainCam.orthographicSize * 1.65f, posY, 10);
            isShoot = true;
            yield return new WaitForSeconds(3);
            print("Shoot");
            _bullet = Instantiate(Bullet, new Vector3(Warning.transform.position.x,Warning.transform.position.y,0), Quaternion.identity);
            Destroy(_bullet, 2.5f);
            Warning.SetActive(false);
            isShoot = false;
        }
    }

}
