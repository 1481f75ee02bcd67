/*
 * Runs the garage screen, where the player switches cars and paints, wheels and decals and buys or
 * selects them. ChangeCar loads or creates the car's save and replays its stored color, wheel and
 * decal through the selector panels, and those selectors call back into ChangeColor, ChangeWheel
 * and ChangeDecal. Each Change method records the last item's price and menu name in shared
 * fields. BuyButtonClick reads those fields to charge the player and mark the right item owned.
 * Panel visibility is toggled through a few helpers that first hide everything and then show one
 * layout.
 */
using UnityEngine;

public class GarageRoot : Singleton<GarageRoot>
{
        public UILabel moneyLabel;
        public UILabel playerName;
        public UI2DSprite memberSprite;
        public GameObject selectButton;
        public GameObject buyButton;
        public UILabel priceLabel;
        public GameObject priceObject;
        public GameObject bottomMenu;
        public GameObject assetsPanel;
        public GameObject paintsPanel;
        public GameObject wheelsPanel;
        public GameObject decalsPanel;
        [HideInInspector]
        public AssetCarSave lastCarSave;
        [HideInInspector]
        public string lastMenu;
        [HideInInspector]
        public int lastPrice;
        [HideInInspector]
        public AssetBody lastCar;
        [HideInInspector]
        public AssetColor lastColor;
        [HideInInspector]
        public AssetWheel lastWheel;
        [HideInInspector]
        public AssetDecal lastDecal;
        public ColorSelect colorButtons;
        public WheelSelect wheelButtons;
        public DecalSelect decalButtons;
        public PowersPanel powersPanel;
        public RotateTarget cam;
        /// <summary>
        /// Counts wheel and decal changes since the last car change; SetAngle moves the camera only
        /// once it is above 2.
        /// </summary>
        int camChangeCount = 0;

        void Start ()
        {
                UpdateAll();
                SetAssetPanelsOff();
        }

        public void UpdateAll ()
        {
                moneyLabel.text = "$" + MnPlayer.ins.playerSave.money.ToString();
                playerName.text = MnPlayer.ins.playerSave.pName;
                // The premium level is used as an index into memberIcons, so it must stay within
                // that array's length.
                memberSprite.sprite2D = MnAssets.ins.memberIcons[MnPlayer.ins.playerSave.premium];
        }

        public void ChangeCar (byte id)
        {
                // Category 0 of dbParts holds the car bodies, the same set MnAssets.LoadSaves
                // builds saves for.
                lastCar = MnAssets.ins.dbParts.GetByID(0, id) as AssetBody;
                lastCarSave = MnAssets.ins.carSaves.GetByID(id) as AssetCarSave;
                // A missing save, or one stored under another id, is replaced by a new save that
                // loads its own data and is stored at the body's id.
                if(lastCarSave == null || lastCarSave.id != lastCar.id)
                {
                        lastCarSave = new AssetCarSave();
                        lastCarSave.id = lastCar.id;
                        lastCarSave.Load();
                        ArrayEx.Set<AssetMain>(ref MnAssets.ins.carSaves.assets, lastCar.id, lastCarSave, false);
                }
                // SelectWheel below reaches ChangeWheel through WheelButton.Select, which
                // increments this counter, so the reset comes first to keep the camera still
                // during a car switch.
                camChangeCount = 0;
                colorButtons.UpdateButtons();
                // Each Select call runs the matching Change method, which overwrites lastPrice and
                // lastMenu; the two assignments after this block restore them to the car.
                colorButtons.SelectColor(lastCarSave.lastColor);
                wheelButtons.UpdateButtons();
                wheelButtons.SelectWheel(lastCarSave.lastWheel);
                decalButtons.UpdateButtons();
                decalButtons.SelectDecal(lastCarSave.lastDecal);
                priceLabel.text = lastCar.price.ToString();
                // A car is usable when it is free, when its tier is at or below the player's
                // premium level, or when it was bought; for example tier 2 with premium 1 and not
                // owned shows the buy button.
                if(lastCar.price == 0)
                {
                        CarAvaible(true);
                }
                else if(lastCar.tier <= MnPlayer.ins.playerSave.premium)
                {
                        CarAvaible(true);
                }
                else if(lastCarSave.owned)
                {
                        CarAvaible(true);
                }
                else
                {
                        CarAvaible(false);
                }
                lastPrice = lastCar.price;
                lastMenu = "Car";
                powersPanel.Set(lastCar);
        }

        public void ChangeColor (byte id)
        {
                lastColor = MnAssets.ins.dbColors.GetByID(id) as AssetColor;
                // A color is applied and saved as the car's last color only if it is free or its
                // ownership flag is set in the car's paints; otherwise only the buy button is
                // shown and the stored choice is kept.
                if(lastColor.price == 0 || lastCarSave.paints.Get(lastColor.id))
                {
                        lastCarSave.lastColor = lastColor.id;
                        SetBuyButton(false);
                        lastCarSave.Save();
                }
                else
                {
                        SetBuyButton(true);
                }
                lastPrice = lastColor.price;
                lastMenu = "Color";
        }

        public void ChangeWheel (byte id)
        {
                lastWheel = MnAssets.ins.dbParts.GetByID(1, id) as AssetWheel;
                if(lastWheel.price == 0 || lastCarSave.wheels.Get(lastWheel.id))
                {
                        lastCarSave.lastWheel = lastWheel.id;
                        SetBuyButton(false);
                        lastCarSave.Save();
                }
                else
                {
                        SetBuyButton(true);
                }
                camChangeCount++;
                // The angle is applied only from the third wheel or decal change after a car
                // change, because SetAngle checks camChangeCount > 2.
                SetAngle(new Vector3(15f, -130f, 0f));
                lastPrice = lastWheel.price;
                lastMenu = "Wheel";
        }

        public void ChangeDecal (byte id)
        {
                lastDecal = MnAssets.ins.dbDecals.GetByID(id) as AssetDecal;
                if(lastDecal.price == 0 || lastCarSave.decals.Get(lastDecal.id))
                {
                        lastCarSave.lastDecal = lastDecal.id;
                        SetBuyButton(false);
                        lastCarSave.Save();
                }
                else
                {
                        SetBuyButton(true);
                }
                camChangeCount++;
                lastPrice = lastDecal.price;
                lastMenu = "Decal";
        }

        void SetAngle (Vector3 value)
        {
                if(camChangeCount > 2)
                {
                        cam.SetAngle(value);
                }
        }

        /// <summary>
        /// When the car is usable, the select button and the asset menus are shown and the car is
        /// stored as the player's last car; otherwise the buy button and price are shown.
        /// </summary>
        void CarAvaible (bool value)
        {
                SetBuyButton(!value);
                SetButtomMenu(value);
                if(value)
                {
                        MnPlayer.ins.playerSave.lastCar = lastCar.id;
                        MnPlayer.ins.Save();
                }
        }

        void SetBuyButton (bool value)
        {
                // Select and buy buttons are always opposite, so exactly one is visible.
                selectButton.SetActive(!value);
                buyButton.SetActive(value);
        }

        void SetAllOff ()
        {
                bottomMenu.SetActive(false);
                priceObject.SetActive(false);
                assetsPanel.SetActive(false);
        }

        /// <summary>
        /// Leaves the bottom menu and asset panel on with no sub-panel active, for the public
        /// Set*Panel methods to show one of them.
        /// </summary>
        void SetAssetsPanel ()
        {
                SetAllOff();
                SetAssetPanelsOff();
                SetButtomMenu(true);
                assetsPanel.SetActive(true);
        }

        void SetAssetPanelsOff ()
        {
                paintsPanel.SetActive(false);
                wheelsPanel.SetActive(false);
                decalsPanel.SetActive(false);
        }

        /// <summary>
        /// Hides everything first, then shows either the bottom menu with the asset panel or the
        /// price object.
        /// </summary>
        void SetButtomMenu (bool value)
        {
                SetAllOff();
                bottomMenu.SetActive(value);
                priceObject.SetActive(!value);
                assetsPanel.SetActive(value);
        }

        public void SetColorPanel ()
        {
                SetAssetsPanel();
                paintsPanel.SetActive(true);
        }

        public void SetWheelPanel ()
        {
                SetAssetsPanel();
                wheelsPanel.SetActive(true);
        }

        public void SetDecalPanel ()
        {
                SetAssetsPanel();
                decalsPanel.SetActive(true);
        }

        public void BuyButtonClick ()
        {
                // Nothing changes unless AddMoney reports that the negative amount was applied.
                if(MnPlayer.ins.AddMoney(-lastPrice))
                {
                        UpdateAll();
                        if(lastMenu == "Car")
                        {
                                // After marking the car owned, ChangeCar is rerun so it takes the
                                // owned branch, shows the select button and stores the car as last
                                // used.
                                lastCarSave.owned = true;
                                ChangeCar(lastCar.id);
                        }
                        else if(lastMenu == "Color")
                        {
                                // Sets the ownership flag at the color's id; reselecting the color
                                // then reruns ChangeColor, which now takes the owned path and
                                // saves it as last color.
                                ArrayEx.Set(ref lastCarSave.paints, lastColor.id, true, false);
                                colorButtons.UpdateButtons();
                                colorButtons.SelectColor(lastColor.id);
                        }
                        else if(lastMenu == "Wheel")
                        {
                                ArrayEx.Set(ref lastCarSave.wheels, lastWheel.id, true, false);
                                wheelButtons.UpdateButtons();
                                wheelButtons.SelectWheel(lastWheel.id);
                        }
                        else if(lastMenu == "Decal")
                        {
                                ArrayEx.Set(ref lastCarSave.decals, lastDecal.id, true, false);
                                decalButtons.UpdateButtons();
                                decalButtons.SelectDecal(lastDecal.id);
                        }
                        lastCarSave.Save();
                }
        }

        /// <summary>
        /// Ensures the back-button handler is added only once, however many times SelectButtonClick
        /// is clicked; without it each click would add another handler.
        /// </summary>
        bool backAdded;

        public ToggleObjects toggleObjects;

        public void SelectButtonClick ()
        {
                lastCarSave.Save();
                toggleObjects.True();
                if(!backAdded)
                {
                        backAdded = true;
                        RoomSelection.ins.backButton.onClick.Add(new EventDelegate(delegate {
                                toggleObjects.False();
                        }));
                }
        }
}
