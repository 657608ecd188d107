/*
 * Fires the player's gun when F is pressed or when a touch begins on the right half of the screen.
 * Each shot spawns one, two or three missiles depending on the current shooting type, kicks the
 * gun back and replays the muzzle particles. A gift pickup switches to a random multi-shot pattern
 * and missile prefab for 15 seconds and starts the countdown slider.
 */
using UnityEngine;

public class CharacterShoot : MonoBehaviour
{
    public float recoil = 100;
    public Rigidbody2D gun1;
    public Transform shootPos1;
    public ParticleSystem shootGas;
    public GameObject[] missile;
    public GameObject tapPosition;
    public GiftSlider giftSlider;

    private bool canShoot = true;


    private int shootingType;
    private int missileNumber;
    private int shootCount;

    void Update()
    {
        // A Time.timeScale of 0 means Pause has stopped the game, so input is ignored while
        // paused.
        if (Time.timeScale > 0 && Input.GetKeyDown(KeyCode.F))
        {
            ShootingNum(shootingType);
        }
        if (Time.timeScale > 0 && Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touches = Input.GetTouch(i);
                if (touches.phase == TouchPhase.Began)
                {

                    Vector2 position = touches.position;

                    // ScreenToWorldPoint with a depth of zero gives a point at the camera's z, so
                    // 10 units are added to place the tap marker in front of the camera.
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(position) + Vector3.forward * 10f;
                    Instantiate(tapPosition, mousePos, Quaternion.identity);
                    // Screen.width / 2 is integer division, so on a 1081-pixel-wide screen the
                    // split falls at 540.
                    if (position.x > Screen.width / 2)
                    {

                        ShootingNum(shootingType);
                    }

                    // Setting i to touchCount ends the loop, so only the first newly begun touch
                    // in a frame is handled.
                    i = Input.touchCount;
                }

            }
        }
    }

    /// <summary>
    /// shootCount counts down the shots of one volley. After the last shot, shooting is blocked for
    /// 0.05 s, so a tap within that window fires nothing.
    /// </summary>
    void Shoot(Vector3 pos)
    {
        if (canShoot)
        {
            Instantiate(missile[missileNumber], pos, gun1.transform.rotation);
            shootCount--;
            if (shootCount == 0)
            {
                canShoot = false;
                Invoke("CanShoot", 0.05f);
            }

        }
    }

    void CanShoot()
    {
        canShoot = true;
    }

    void ShootingNum(int shootingType)
    {
        // Type 0 fires one shot, type 1 fires two shots 2.5 units above and below, and any other
        // value fires three shots 5 units apart. The count is set before the calls so the cooldown
        // starts only after the last shot.
        switch (shootingType)
        {
            case 0:
                shootCount = 1;
                Shoot(shootPos1.position);
                break;
            case 1:
                shootCount = 2;
                Shoot(shootPos1.position + Vector3.up * 2.5f);
                Shoot(shootPos1.position + Vector3.up * -2.5f);
                break;
            default:
                shootCount = 3;
                Shoot(shootPos1.position + Vector3.up * 5);
                Shoot(shootPos1.position);
                Shoot(shootPos1.position + Vector3.up * -5);

                break;
        }

        // Recoil pushes the gun in the opposite direction to the way it faces.
        gun1.AddForce(gun1.transform.right * -1 * recoil);
        // Turning the object off and on again restarts the particle effect.
        shootGas.gameObject.active = false;
        shootGas.gameObject.active = true;

    }

    public void GiftCharacter()
    {
        // Integer Random.Range excludes its maximum, so the type is 1 or 2 and the missile index
        // is 0 or 1; missile must therefore hold at least two prefabs.
        shootingType = UnityEngine.Random.Range(1, 3);
        missileNumber = UnityEngine.Random.Range(0, 2);
        Invoke("ResetGift", 15f);
        giftSlider.gameObject.SetActive(true);
        // The slider is set to 15 to match the 15 s reset, and Start is called again to restart
        // its one-second countdown.
        giftSlider.GetComponent<UnityEngine.UI.Slider>().value = 15;
        giftSlider.Start();
    }

    void ResetGift()
    {
        shootingType = 0;
        missileNumber = 0;
    }

}
