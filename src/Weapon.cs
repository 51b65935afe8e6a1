/*
 * Represents either a weapon or a thrown potion. A weapon's Awake loads its stats from two
 * PlayerPrefs integers, "ws" and "ws2" followed by the two-digit number, and the upgrade methods
 * write them back in the same decimal layout. When it touches an Enemy-tagged collider, a potion
 * damages the enemy and destroys itself, while a weapon passes the hit to Player.PlayerDamage.
 * ApplyDamage sends damage and, for some hits, a status effect through ChangeMyStatus messages.
 * Level changes choose the material and the special-effect particle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weapon : MonoBehaviour {

    public bool iAmAPot;
    public int myNumber;
    public bool soldOut;

    public int  myPrice;
    public int  myLevel;
    public int  damage;
    public int  maxDamage;
    public int  aspd;
    public int  maxAspd;
    public int  weaponSpecialEffect;
    public int  specialEffectValue;
    public int  maxSpecialEffectValue;
    private GameObject player;

    public ParticleSystem weaponSmoke;
    public List<Material> maMaterials;
    private int     maMaterialsIndex;
    public List<GameObject> maParticles;
    
    private bool itsATrap;

    public GameObject firePart;
    // Use this for initialization
    void Awake () {
        player = GameObject.Find("Player");
        if (!iAmAPot){
            // The "ws" value holds decimal fields: a sold flag on top (1 not sold, 2 sold), then
            // two digits each for level, damage, aspd and special effect value. For example,
            // 201050302 decodes as sold, level 1, damage 5, aspd 3 and value 2. Any field of 100
            // or more spills into the field above it.
            int sample = 100000000;
            // Weapons 0, 3, 6 and 9 default to flag 2, so they count as owned before anything is
            // saved.
            if (myNumber == 0 || myNumber == 3 || myNumber == 6 || myNumber == 9){
               sample = sample + 100000000;
            }

            // The default built from the inspector values is used only when no saved key exists.
            sample = PlayerPrefs.GetInt("ws"+myNumber.ToString("00"), sample + (1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue));
            
            specialEffectValue = sample % 100;
            sample = sample/100;
            
            aspd = sample % 100;
            sample = sample/100;
            
            damage = sample % 100;
            sample = sample/100;
            
            myLevel = sample % 100;
            sample = sample/100;
        
            // Any other top value leaves soldOut at its inspector setting.
            if (sample== 1){
                soldOut = false;
            }else if (sample == 2){
                soldOut = true;
            }
            
            // In the "ws2" value the ones digit is the special effect, the tens digit is the
            // material index and the hundreds digit is 1. For example, 132 gives effect 2 and
            // material 3, and the default of 100 gives effect 0 and material 0.
            sample = PlayerPrefs.GetInt("ws2"+myNumber.ToString("00"), 100);
            weaponSpecialEffect = sample%10;
            sample = sample/10;
            
            maMaterialsIndex = sample%10;
            renderer.material = maMaterials[maMaterialsIndex];
        }
    }



    void Start (){
        // All effect particles are hidden first, and ActivateParticles then shows only the current
        // one.
        if (maParticles.Count>0){
            for (int i = 0; i<maParticles.Count; i++){
                maParticles[i].SetActiveRecursively(false);
            }
        }
        
        ActivateParticles();
    }


    void OnTriggerEnter (Collider collider){
        
        if (collider.gameObject.CompareTag("Enemy")){

            Trap tempEnemy = collider.GetComponent<Trap>();

            if (tempEnemy){
                itsATrap = true;
            }else{
                itsATrap = false;
            }
        
            if (iAmAPot){
                player.SendMessage("PotionDestroySound");

                // A potion that hits a trap only grants achievement 13; it neither deals damage
                // nor destroys itself.
                if (itsATrap){
                    GameObject gameManager = GameObject.Find("GameManager");
                    gameManager.SendMessage("GiveMaAchievement", 13);
                }else{
                    ApplyDamage(collider.gameObject);
                    player.SendMessage("ModifyBerserkValue");
                
                    Destroy(gameObject);
                }
            }else{
                player.GetComponent<Player>().PlayerDamage(collider.gameObject);
            }
        }
    }
    
    void ApplyDamage ( GameObject tempEnemy  ){
        // Damage is sent as a negative amount, which Trap.ChangeMyLife adds to its HP.
        tempEnemy.SendMessage("ChangeMyLife", -damage);
        
        if (weaponSpecialEffect!=0 && !itsATrap ){
            
            if (!iAmAPot){
                // The roll runs from 0 to 99, so the chance is 21 + 2 × value percent; a value of
                // 5 gives 31%, and a value of 40 or more always succeeds.
                int specialEffectProb = Random.Range(0,10000)/100;
                if (specialEffectProb <= 20 +  specialEffectValue*2){
            
                    switch (weaponSpecialEffect){
                        case 1:
                            // Integer division makes the burn value a third of the effect value,
                            // so 10 gives 3.
                            tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (1, specialEffectValue/3));
                            GameObject fire =(GameObject)Instantiate(firePart, tempEnemy.transform.position, Quaternion.identity); 
                            fire.transform.parent = tempEnemy.transform;
                            break;
                        case 2:
                            // The slow grows by 1.75 for every 5 points of value, so a value of 10
                            // gives 2.5 + 3.5 = 6.
                            float slowTime = 2.5f + 1.75f * specialEffectValue/5;
                            tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (2, slowTime));
                            break;
                        case 3:
                            tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (3, specialEffectValue));
                            break;
                        case 4:
                            // Values 0–4 give 2, 5–9 give 3, 10–14 give 4 and 15 or more give 5.
                            float outTime = 2f;
                            if (specialEffectValue<=4){
                                outTime = 2f;
                            }else if (specialEffectValue<=9){
                                outTime =3f;
                            }else if (specialEffectValue<=14){
                                outTime =4f;
                            }else if (specialEffectValue>14){
                                outTime =5f;
                            }
                        
                            tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (4, outTime));
                            break;
                        case 5:
                            // The player heals 1, or 2 when the value is above 11, and the same
                            // amount goes to the enemy with status 5.
                            float healing = 1;
                        
                            if (specialEffectValue > 11){
                                healing = 2;
                            }
                            player.SendMessage("AddCurrentHealth", healing);
                        
                            tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (5, healing));
                        
                            break;
                    }
                }
            }else{
                // Potions skip the roll and always apply a fixed strength; effects 4 and 5 do
                // nothing for potions.
                switch (weaponSpecialEffect){
                    case 1:
                        tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (1, 10));
                        GameObject fire =(GameObject)Instantiate(firePart, tempEnemy.transform.position, Quaternion.identity); 
                        fire.transform.parent = tempEnemy.transform;
                        break;
                    case 2:
                        tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (2, 5f));
                        break;
                    case 3:
                        tempEnemy.SendMessage("ChangeMyStatus", new Vector2 (3, 4));
                        break;
                    default:
                        break;
                }
            }
        }
        // The flag is reset so the next contact sets it again.
        itsATrap = false;
    }


    void AtkIncrease() {
        damage += 2;
        // Each upgrade adds 2 and saves with top flag 2, so it also marks the weapon as sold;
        // every field must stay below 100.
        PlayerPrefs.SetInt("ws"+myNumber.ToString("00"), 200000000 + 1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue);
    }
    
    void AspdIncrease() {
        aspd += 2;
        PlayerPrefs.SetInt("ws"+myNumber.ToString("00"), 200000000 + 1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue);
    }

    void SEIncrease() {
        specialEffectValue += 2;
        PlayerPrefs.SetInt("ws"+myNumber.ToString("00"), 200000000 + 1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue);
    }
    

    void BuyWeapon() {
        soldOut = true;
        PlayerPrefs.SetInt("ws"+myNumber.ToString("00"), 200000000 + 1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue);
    }

    void UpMaLevel() {
        myLevel++;
        PlayerPrefs.SetInt("ws"+myNumber.ToString("00"), 200000000 + 1000000 * myLevel + 10000 * damage + 100 * aspd + specialEffectValue);
        int currentSESkin = PlayerPrefs.GetInt("ws2"+myNumber.ToString("00"), 100);
        // Subtracting (x/10 − 10) × 10 removes the material digit and keeps 100 plus the effect,
        // for example 132 becomes 102, and the next line puts back the current material index.
        currentSESkin = currentSESkin - (currentSESkin/10 - 10)*10;
        currentSESkin = currentSESkin +  maMaterialsIndex*10;
        PlayerPrefs.SetInt("ws2"+myNumber.ToString("00"), currentSESkin);

        // Even levels choose special effect level/2, which also sets the material. Odd levels set
        // the material to level − 1, so level 3 uses material 2 and level 4 uses effect 2 with
        // material 3.
        if (myLevel%2==0){
            WhatIsTheCorrectSE(myLevel/2);
        }else{
            maMaterialsIndex = myLevel - 1;
            renderer.material = maMaterials[maMaterialsIndex];
            PlayerPrefs.SetInt("ws2"+myNumber.ToString("00"), 100 + maMaterialsIndex*10 + currentSESkin%10);
        }
        
    }
    
    void ChangeTexture(bool b){
        
        if (b){
            maMaterialsIndex ++;
            // The material cycles through indices 0 to myLevel − 1 and wraps around in both
            // directions.
            if (maMaterialsIndex > (myLevel -1) ){
                maMaterialsIndex = 0;
            }
        }else{
            maMaterialsIndex --;
            
            if (maMaterialsIndex < 0){
                maMaterialsIndex = myLevel-1;
            }
        }

        renderer.material = maMaterials[maMaterialsIndex];
        int currentSESkin = PlayerPrefs.GetInt("ws2"+myNumber.ToString("00"), 100);
        currentSESkin = currentSESkin - (currentSESkin/10 - 10)*10;
        currentSESkin = currentSESkin +  maMaterialsIndex*10;
        PlayerPrefs.SetInt("ws2"+myNumber.ToString("00"), currentSESkin);
    }
    
    void WhatIsTheCorrectSE(int numberSE){
        weaponSpecialEffect = numberSE;
        
        for (int i = 0; i<maParticles.Count; i++){
            maParticles[i].gameObject.SetActiveRecursively (false);
        }
        if (numberSE!=0){
            maParticles[numberSE-1].SetActiveRecursively (true);
            // Effect n uses material 2n − 1, so maMaterials needs at least twice as many entries
            // as the highest effect number.
            maMaterialsIndex = numberSE*2-1;
            renderer.material = maMaterials[maMaterialsIndex];
        }
        PlayerPrefs.SetInt("ws2"+myNumber.ToString("00"), 100 + maMaterialsIndex*10 + numberSE);
    }

    void SmokeThis (){
        if (iAmAPot){
            player.SendMessage("PotionDestroySound");
            Instantiate(weaponSmoke, gameObject.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
    
    public int UpgradeCost () {
        // The modulus binds before the multiplication; level 2 with number 4 costs 3 × 50 + 1 × 50
        // = 200.
        return (myLevel + 1)*50 + myNumber%3*50;
    }

    void ActivateParticles () {
        // Only weapons show a particle, and only the one for the current effect.
        if (weaponSpecialEffect > 0 && !iAmAPot){
            maParticles[weaponSpecialEffect-1].SetActiveRecursively(true);
        }
    }
}
