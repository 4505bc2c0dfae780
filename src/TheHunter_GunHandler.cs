/*
 * Manages the player's two gun slots and the HUD that shows the held gun. Each frame, Update reads
 * the mouse wheel to swap between the primary and secondary slot, and reads the G key to throw the
 * held gun away. ChooseItem is where a pickup enters. It rewrites the slot fields and HUD, may
 * call DropGun, and then passes the object to SetGun, which parents it, poses it, freezes its
 * physics and calls into its TheHunter_WeaponHandler. All methods share the two slot references,
 * currentGun and the _active and _fill flags. DropGun puts the Hand object into an emptied slot
 * instead of null.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class TheHunter_GunHandler : MonoBehaviour

{
    /// <summary>
    /// Object in the primary slot. It starts as whatever the Inspector assigns, and after DropGun
    /// empties the slot it refers to Hand rather than null.
    /// </summary>
    public GameObject primaryGun;
    /// <summary>
    /// True when the primary slot is the one shown. Every method that writes this flag also writes
    /// _activeSecondlyGun to the opposite value in the same step.
    /// </summary>
    public bool _activePrimaryGun;
    /// <summary>
    /// Object in the secondary slot. It follows the same rule as primaryGun: after a drop it holds
    /// Hand, not null.
    /// </summary>
    public GameObject secondlyGun;
    public bool _activeSecondlyGun;
    /// <summary>
    /// Set by ChooseItem when the picked item's type is Nife.
    /// </summary>
    public GameObject knife;
    /// <summary>
    /// The object held now: one of the slot objects or Hand. DropGun throws it.
    /// SelectGunByMouseScroll reads its TheHunter_WeaponHandler to decide whether a swap may
    /// happen. SetGun ends by calling CreateTarget on it.
    /// </summary>
    public GameObject currentGun;
    /// <summary>
    /// True while the secondary slot holds a placed gun. SetGun sets it and DropGun clears it.
    /// SetGun picks its case from these flags, so they decide which slot a pickup lands in.
    /// </summary>
    public bool _fillSecondlyGun;
    /// <summary>
    /// True while the primary slot holds a placed gun. SetGun checks this flag first, so a pickup
    /// goes to the primary whenever the primary is not filled.
    /// </summary>
    public bool _fillPrimaryGun;
    /// <summary>
    /// Transform that held guns are parented to, so they follow it. DropGun detaches them again.
    /// </summary>
    public Transform parent;
    /// <summary>
    /// Only its position and rotation are read: SetGun copies them onto a gun entering the primary
    /// slot.
    /// </summary>
    public Transform primaryGunTransform;
    /// <summary>
    /// Empty-hand object. SetGun hides it when a gun is placed, and DropGun shows it and stores it
    /// in the emptied slot. The swap code compares object names with the string Hand to skip HUD
    /// and selection calls.
    /// </summary>
    public GameObject Hand;
    /// <summary>
    /// Pose source for a gun entering the secondary slot; SetGun copies its world position and
    /// rotation.
    /// </summary>
    public Transform secondlyGunTransform;
    public GameObject bulletObject;
    /// <summary>
    /// HUD picture of the held gun, taken from its TheHunter_Item.itemImage. DropGun sets it to
    /// null.
    /// </summary>
    public RawImage gunPicture;
    /// <summary>
    /// HUD text filled with bulletsPerMag of the held gun; DropGun resets it to 0.
    /// </summary>
    public RTLTMPro.RTLTextMeshPro magazineBulletsText;
    /// <summary>
    /// HUD text filled with the held gun's nameGun; DropGun empties it.
    /// </summary>
    public RTLTMPro.RTLTextMeshPro nameGunText;
    /// <summary>
    /// Holds the handler that ran Awake first. DropGun writes the HUD through it.
    /// </summary>
    public static TheHunter_GunHandler instance { get; private set; }
    void Start()
    {

    }
    /// <summary>
    /// Scroll is handled before G. In a frame with both inputs, the swap happens first and DropGun
    /// then throws the gun that was just shown.
    /// </summary>
    void Update()
    {
        SelectGunByMouseScroll();
        if(Input.GetKeyDown(KeyCode.G))
        {
         // While Hand is held, DropGun changes nothing, so pressing G with no gun has no effect.
         DropGun();   
        }
    }
    public void TargetTransformUpdate()
    {
    }
    /// <summary>
    /// Keeps a single handler in instance. A later handler runs Destroy(this), which removes only
    /// its own component and leaves its GameObject in place. That handler therefore never becomes
    /// instance.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
    /// <summary>
    /// Flips the active slot, shows the newly active slot object and hides the other. The flip runs
    /// twice in sequence, so the slot active at the end is the one that was active at the start.
    /// SelectedGun runs on each gun shown along the way.
    /// </summary>
    private void ChangeGun()
    {
        // If the primary is shown, the flags move to the secondary, and the objects are toggled
        // only if secondlyGun is assigned. Otherwise the flags move to the primary.
        if (_activePrimaryGun)
        {
       
            _activeSecondlyGun = true;
            _activePrimaryGun = false;
            if (_activeSecondlyGun && secondlyGun != null)
            {
                secondlyGun.SetActive(true);
                primaryGun.SetActive(false);

                currentGun = secondlyGun;
                // By this point currentGun already points at the newly shown gun, so DeSelectedGun
                // and then SelectedGun both run on that same gun. The name test skips both calls
                // for an object named Hand.
                if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                {
                    currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                    currentGun = secondlyGun;

                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                    {
                        currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                    }
                }
            }
        }
        else
        {
            _activePrimaryGun = true;
            _activeSecondlyGun = false;
            if (_activePrimaryGun && primaryGun != null)
            {
                secondlyGun.SetActive(false);
                primaryGun.SetActive(true);


          
                
                currentGun = primaryGun;
                if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                {
                    currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                    currentGun = primaryGun;

                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                    {
                        currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                    }
                }
            }
        }

        // The same flip repeats here on the flags set just above.
        if (_activePrimaryGun)
        {
       
            _activeSecondlyGun = true;
            _activePrimaryGun = false;
            if (_activeSecondlyGun && secondlyGun != null)
            {
                secondlyGun.SetActive(true);
                primaryGun.SetActive(false);

                currentGun = secondlyGun;
                if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                {
                    currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                    currentGun = secondlyGun;

                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                    {
                        currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                       

                    }
                }
            }
        }
        else
        {
            _activePrimaryGun = true;
            _activeSecondlyGun = false;
            if (_activePrimaryGun && primaryGun != null)
            {
                secondlyGun.SetActive(false);
                primaryGun.SetActive(true);


          
                
                currentGun = primaryGun;
                if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                {
                    currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                    currentGun = primaryGun;

                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                    {
                        currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                    }
                }
            }
        }

    }
    /// <summary>
    /// Any wheel movement swaps the slots, and forward and backward run the same four-case logic.
    /// The case depends on which flag is set and whether currentGun has a TheHunter_WeaponHandler.
    /// A held weapon blocks the swap while its reloding is true; Hand, or any object without that
    /// component, never blocks it. Example: primary shown with a gun not reloading, wheel forward.
    /// The secondary is shown, the HUD is filled from it and CreateTarget runs on it.
    /// </summary>
    public void SelectGunByMouseScroll()
    {
        // GetAxis is positive when the wheel turns forward this frame and 0 when it does not move,
        // so in most frames neither branch runs.
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) // forward
        {
            // Primary shown but holding something with no weapon component, such as Hand. The swap
            // to the secondary happens with no reload check.
            if (_activePrimaryGun && currentGun.GetComponent<TheHunter_WeaponHandler>() == null)
            {
       
        
                _activeSecondlyGun = true;
                _activePrimaryGun = false;
                if (_activeSecondlyGun && secondlyGun != null)
                {
                    // The old object is hidden before the new one is shown, so only one slot
                    // object stays active.
                    primaryGun.SetActive(false);
                    secondlyGun.SetActive(true);
                    currentGun = secondlyGun;
                    
                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                    {
                        // The HUD refresh reads TheHunter_Item as well, so every gun that reaches
                        // a slot must carry both components.
                        gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                        magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                        nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                        currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                        currentGun = secondlyGun;

                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                        {
                            currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            
                        }
                    }
                }
            }
            else if (_activePrimaryGun && currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                // While reloding is true nothing changes: the flags, the shown objects and the HUD
                // all stay as they were.
                if (currentGun.GetComponent<TheHunter_WeaponHandler>().reloding == false)
                {
                    _activeSecondlyGun = true;
                    _activePrimaryGun = false;
                    if (_activeSecondlyGun && secondlyGun != null)
                    {
                        primaryGun.SetActive(false);
                        secondlyGun.SetActive(true);
                        currentGun = secondlyGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                        {
                        
                            gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                            magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                            nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                            currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                            currentGun = secondlyGun;
                            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                            {
                                
                                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            }
                        }
                    }
                }
            }
            else if (_activePrimaryGun == false && currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                if (currentGun.GetComponent<TheHunter_WeaponHandler>().reloding == false)
                {
                    _activePrimaryGun = true;
                    _activeSecondlyGun = false;
                    if (_activePrimaryGun && primaryGun != null)
                    {
                        secondlyGun.SetActive(false);
                        primaryGun.SetActive(true);
                        currentGun = primaryGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                        {
                        
                            gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                            magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                            nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                            currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                            currentGun = primaryGun;
                            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                            {
                                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            }
                        }
                    }
                }
            }
            else
            {
                // The remaining case is secondary shown with no weapon component, such as Hand.
                // The swap to the primary is unconditional.
                _activePrimaryGun = true;
                _activeSecondlyGun = false;
                if (_activePrimaryGun && primaryGun != null)
                {
                    secondlyGun.SetActive(false);
                    primaryGun.SetActive(true);
                    currentGun = primaryGun;
                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                    {
                     
                        gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                        magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                        nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                        currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                        currentGun = primaryGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                        {
                            currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                        }
                    }
                }
            }

            // Runs after every forward scroll, including one where a reload blocked the swap, so
            // CreateTarget is called on whichever weapon is held then.
            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                currentGun.GetComponent<TheHunter_WeaponHandler>().CreateTarget();
            }


        }

        // Backward scroll repeats the forward logic case for case, so both directions toggle
        // between the two slots.
        if (Input.GetAxis("Mouse ScrollWheel") < 0f) // backwards
        {
            if (_activePrimaryGun && currentGun.GetComponent<TheHunter_WeaponHandler>() == null)
            {
       
        
                _activeSecondlyGun = true;
                _activePrimaryGun = false;
                if (_activeSecondlyGun && secondlyGun != null)
                {
                    primaryGun.SetActive(false);
                    secondlyGun.SetActive(true);
                    currentGun = secondlyGun;
                    
                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                    {
                        gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                        magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                        nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                        currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                        currentGun = secondlyGun;

                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                        {
                            currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            
                        }
                    }
                }
            }
            else if (_activePrimaryGun && currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                if (currentGun.GetComponent<TheHunter_WeaponHandler>().reloding == false)
                {
                    _activeSecondlyGun = true;
                    _activePrimaryGun = false;
                    if (_activeSecondlyGun && secondlyGun != null)
                    {
                        primaryGun.SetActive(false);
                        secondlyGun.SetActive(true);
                        currentGun = secondlyGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                        {
                        
                            gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                            magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                            nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                            currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                            currentGun = secondlyGun;
                            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                            {
                                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            }
                        }
                    }
                }
            }
            else if (_activePrimaryGun == false && currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                if (currentGun.GetComponent<TheHunter_WeaponHandler>().reloding == false)
                {
                    _activePrimaryGun = true;
                    _activeSecondlyGun = false;
                    if (_activePrimaryGun && primaryGun != null)
                    {
                        secondlyGun.SetActive(false);
                        primaryGun.SetActive(true);
                        currentGun = primaryGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                        {
                        
                            gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                            magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                            nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                            currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                            currentGun = primaryGun;
                            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                            {
                                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                            }
                        }
                    }
                }
            }
            else
            {
                _activePrimaryGun = true;
                _activeSecondlyGun = false;
                if (_activePrimaryGun && primaryGun != null)
                {
                    secondlyGun.SetActive(false);
                    primaryGun.SetActive(true);
                    currentGun = primaryGun;
                    if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null && currentGun.transform.gameObject.name != "Hand")
                    {
                     
                        gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                        magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                        nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                        currentGun.GetComponent<TheHunter_WeaponHandler>().DeSelectedGun();

                        currentGun = primaryGun;
                        if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
                        {
                            currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
                        }
                    }
                }
            }

            if (currentGun.GetComponent<TheHunter_WeaponHandler>() != null)
            {
                currentGun.GetComponent<TheHunter_WeaponHandler>().CreateTarget();
            }


        }
    }
    /// <summary>
    /// For a Gun, three if-chains run one after another, and each later chain sees the slot and
    /// flag changes made by the earlier ones. ChooseItem only assigns slots, enables the handler,
    /// fills the HUD and may call DropGun. Placement, parenting and physics happen in SetGun at the
    /// end.
    /// </summary>
    public void ChooseItem(GameObject weaponObject, TheHuter_ItemsType Items)
    {
        if (Items == TheHuter_ItemsType.Gun)
        {
            // A slot that is non-null but not filled holds Hand or its starting object. The pickup
            // is stored there without calling DropGun.
            if (primaryGun != null && _fillPrimaryGun == false)
            {
                primaryGun = weaponObject;
                currentGun = primaryGun;
                // The pickup's TheHunter_WeaponHandler is switched on here, reversing the disable
                // that DropGun applies to a thrown gun.
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;

                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();

                _activePrimaryGun = true;
                _activeSecondlyGun = false;
            }



            else if (secondlyGun != null && _fillSecondlyGun == false)
            {
                // Reached only when the primary test failed. The secondary is taken the same way
                // if it is non-null and not filled.
                secondlyGun = weaponObject;
                currentGun = secondlyGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                _activePrimaryGun = false;
                _activeSecondlyGun = true;
            }



            // A slot can be null only before any DropGun has run, because a drop leaves Hand in
            // it. Each case in this chain calls DropGun on the held object before storing the
            // pickup.
            if (primaryGun == null && secondlyGun == null)
            {
                DropGun();
                primaryGun = weaponObject;
                currentGun = primaryGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;

                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
               
                _activePrimaryGun = true;
                _activeSecondlyGun = false;
            }
            else if (primaryGun != null && secondlyGun == null)
            {
                DropGun();
                secondlyGun = weaponObject;
                currentGun = secondlyGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                _activePrimaryGun = false;
                _activeSecondlyGun = true;
            }
            else if (primaryGun == null && secondlyGun != null)
            {
                DropGun();
                primaryGun = weaponObject;
                currentGun = primaryGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;

               gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                _activePrimaryGun = true;
                _activeSecondlyGun = false;
            }

            // This chain reads the flags the chains above have just set. It drops whatever the
            // active non-null slot holds and stores the pickup there again.
            if (primaryGun != null && _activePrimaryGun)
            {
                DropGun();
                primaryGun = weaponObject;
                currentGun = primaryGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;

                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();

                _activePrimaryGun = true;
                _activeSecondlyGun = false;
            }
            else if (secondlyGun != null && _activeSecondlyGun)
            {
                Debug.Log("Hello");
                DropGun();
                secondlyGun = weaponObject;
                currentGun = secondlyGun;
                
                // DropGun has cleared the HUD, so it is filled again from the gun just taken.
                if(secondlyGun.name != "Hand")
                {
                gunPicture.texture = currentGun.GetComponent<TheHunter_Item>().itemImage;
                magazineBulletsText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().bulletsPerMag.ToString();
                nameGunText.text = currentGun.GetComponent<TheHunter_WeaponHandler>().nameGun.ToString();
                }

                _activePrimaryGun = false;
                _activeSecondlyGun = true;
            }
        }
        // A knife is stored in its slot here. It still goes through SetGun below, which places it
        // into a gun slot like a gun, so with both slots full the active gun is dropped first.
        if (Items == TheHuter_ItemsType.Nife)
        {
            knife = weaponObject;
            if (_fillPrimaryGun && _fillSecondlyGun)
            {
                DropGun();
            }
        }


        // Called for every item type, including values other than Gun and Nife, for which both
        // branches above are skipped.
        SetGun(weaponObject);
    }
    /// <summary>
    /// Places newGun using the first case that matches: primary not filled, secondary not filled,
    /// both filled with the primary active, or both filled with the secondary active. Each case
    /// makes the collider a trigger and the Rigidbody kinematic so the held gun no longer collides
    /// or falls. It then parents the gun under parent and copies the slot pose. If no case matches,
    /// nothing is placed and CreateTarget still runs on the previous currentGun.
    /// </summary>
    private void SetGun(GameObject newGun)
    {
        if (_fillPrimaryGun == false)
        {
            _activePrimaryGun = true;
            _activeSecondlyGun = false;
            // These two settings are the ones DropGun turns back when it throws a gun.
            newGun.GetComponent<BoxCollider>().isTrigger = true;
            newGun.GetComponent<Rigidbody>().isKinematic = true;
            if (_activePrimaryGun == true)
            {
                // Hand is hidden because a gun is now the shown object.
                Hand.SetActive(false);
                // The secondary may be the gun shown until now; only the new primary stays shown.
                if (secondlyGun != null)
                {
                    secondlyGun.SetActive(false);
                }
                // Position and rotation are set in world space after parenting, so the gun sits
                // exactly at primaryGunTransform and then moves with parent.
                newGun.transform.SetParent(parent);
                newGun.transform.position = primaryGunTransform.transform.position;
                newGun.transform.rotation = primaryGunTransform.transform.rotation;


                primaryGun = newGun;
                currentGun = primaryGun;
                // Marks the primary as filled, so the next pickup falls through to the secondary
                // case.
                _fillPrimaryGun = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>()._isInUsed = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();
            }
        }
        else if (_fillSecondlyGun == false)
        {
            newGun.GetComponent<BoxCollider>().isTrigger = true;
            newGun.GetComponent<Rigidbody>().isKinematic = true;
            _activePrimaryGun = false;
            _activeSecondlyGun = true;
            if (_activeSecondlyGun == true)
            {
                Hand.SetActive(false);
                // primaryGun is hidden with no null check, so it must be assigned before a gun can
                // enter the secondary slot.
                primaryGun.SetActive(false);
                newGun.transform.SetParent(parent);
                newGun.transform.position = secondlyGunTransform.transform.position;
                newGun.transform.rotation = secondlyGunTransform.transform.rotation;
                secondlyGun = newGun;
                currentGun = secondlyGun;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>()._isInUsed = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>().SelectedGun();

                // Set last in this case, after SelectedGun, so the next pickup with both slots
                // filled goes to one of the replace cases below.
                _fillSecondlyGun = true;
            }
        }
        else if (_fillPrimaryGun == true && _activePrimaryGun == true)
        {
            _activePrimaryGun = true;
            _activeSecondlyGun = false;
            newGun.GetComponent<BoxCollider>().isTrigger = true;
            newGun.GetComponent<Rigidbody>().isKinematic = true;
            if (_activePrimaryGun == true)
            {
                Hand.SetActive(false);
                newGun.transform.SetParent(parent);
                newGun.transform.position = primaryGunTransform.transform.position;
                newGun.transform.rotation = primaryGunTransform.transform.rotation;


                primaryGun = newGun;
                currentGun = primaryGun;
                _fillPrimaryGun = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>()._isInUsed = true;
                    Debug.Log("_fillPrimaryGun && _activePrimaryGun");
            }
        }
        else if (_fillSecondlyGun == true && _activeSecondlyGun == true)
        {
            newGun.GetComponent<BoxCollider>().isTrigger = true;
            newGun.GetComponent<Rigidbody>().isKinematic = true;
            _activePrimaryGun = false;
            _activeSecondlyGun = true;
            if (_activeSecondlyGun == true)
            {
                Hand.SetActive(false);
                // The primary is hidden because the secondary becomes the shown slot.
                primaryGun.SetActive(false);
                newGun.transform.SetParent(parent);
                newGun.transform.position = secondlyGunTransform.transform.position;
                newGun.transform.rotation = secondlyGunTransform.transform.rotation;
                secondlyGun = newGun;
                currentGun = secondlyGun;
                _fillSecondlyGun = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = true;
                currentGun.GetComponent<TheHunter_WeaponHandler>()._isInUsed = true;
                    Debug.Log("_fillSecondlyGun && _activeSecondlyGun");

            }
        }

        

        // The placed object, or the previous currentGun when no case matched, must carry a
        // TheHunter_WeaponHandler here.
        currentGun.GetComponent<TheHunter_WeaponHandler>().CreateTarget();
    }
    /// <summary>
    /// Throws the held object out of the active slot and leaves Hand in its place. It reverses
    /// SetGun: the object is reactivated, its handler disabled, it is unparented, physics is turned
    /// back on and impulses are added. The HUD is cleared through instance. Nothing happens while
    /// Hand is held.
    /// </summary>
    public void DropGun()
    {
        if (currentGun != Hand)
        {
            if (_activePrimaryGun)
            {
                // Reactivated so that a gun hidden by a swap is visible and simulated again, since
                // Unity does not simulate inactive objects.
                currentGun.SetActive(true);
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = false;
                // Unparented before the impulses so the thrown gun no longer follows parent while
                // it flies.
                currentGun.transform.SetParent(null);
                currentGun.GetComponent<Rigidbody>().isKinematic = false;
                currentGun.GetComponent<BoxCollider>().isTrigger = false;
                currentGun.GetComponent<Rigidbody>().useGravity = true;
                // An impulse changes velocity by force divided by mass. Example: a 1 kg gun leaves
                // at 7 m/s forward and 14 m/s up, and a 2 kg gun at half that. The direction
                // follows primaryGun's axes.
                currentGun.GetComponent<Rigidbody>().AddForce(primaryGun.transform.forward * 7f, ForceMode.Impulse); // force forward
                currentGun.GetComponent<Rigidbody>().AddForce(primaryGun.transform.up * 14f, ForceMode.Impulse); // jump up of gun

                TheHunter_GunHandler.instance.gunPicture.texture = null;
                TheHunter_GunHandler.instance.nameGunText.text = "";
                TheHunter_GunHandler.instance.magazineBulletsText.text = "0";
                _fillPrimaryGun = false;
                // DropGun leaves the _active flags as they are, so the same slot stays selected
                // and now holds Hand. Hand is shown only if the other slot is not flagged active.
                if (_activeSecondlyGun == false)
                {
                    Hand.SetActive(true);
                }

                // Hand takes the emptied slot, so primaryGun stays non-null after a drop. Later
                // checks must use _fillPrimaryGun to find a real gun. Hand is now held, so a second
                // G throws nothing.
                primaryGun = Hand;
                currentGun = Hand;

            }
            else if (_activeSecondlyGun)
            {

                currentGun.SetActive(true);
                currentGun.GetComponent<TheHunter_WeaponHandler>().enabled = false;
                currentGun.transform.SetParent(null);
                currentGun.GetComponent<Rigidbody>().isKinematic = false;
                currentGun.GetComponent<BoxCollider>().isTrigger = false;
                currentGun.GetComponent<Rigidbody>().useGravity = true;
                // The direction again comes from primaryGun's axes, even though the secondary is
                // the one thrown. After a primary drop, primaryGun is Hand.
                currentGun.GetComponent<Rigidbody>().AddForce(primaryGun.transform.forward  * 7f, ForceMode.Impulse); // force forward
                currentGun.GetComponent<Rigidbody>().AddForce(primaryGun.transform.up  * 14f, ForceMode.Impulse); // jump up of gun

                TheHunter_GunHandler.instance.gunPicture.texture = null;
                TheHunter_GunHandler.instance.nameGunText.text = "";
                TheHunter_GunHandler.instance.magazineBulletsText.text = "0";
                // Clearing this flag lets SetGun treat the secondary slot as free again.
                _fillSecondlyGun = false;
                if (_activePrimaryGun == false)
                {
                    Hand.SetActive(true);
                }



                // As with the primary, the slot keeps Hand rather than null, so swaps can show and
                // hide it like a gun.
                secondlyGun = Hand;
                currentGun = Hand;
            }
        }
    }
}
