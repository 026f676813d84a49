/*
 * Lazily creates one hidden copy of each of thirteen weapon prefabs and keeps them in static
 * fields, so every script shares the same objects. WeaponController.Start calls InstantiateWeapons
 * and then equips PISTOL_01 from here. Each copy is loaded from Resources, parented under the main
 * camera at its origin and deactivated, leaving the controller to switch weapons on. A repeat call
 * only rebuilds fields that are null.
 */
using UnityEngine;

  public class WeaponContainer : MonoBehaviour
  {
      [HideInInspector]
      public static GameObject MELEE_01;

      [HideInInspector]
      public static GameObject MELEE_02;

      [HideInInspector]
      public static GameObject PISTOL_01;

      [HideInInspector]
      public static GameObject PISTOL_02;

      [HideInInspector]
      public static GameObject PISTOL_03;

      [HideInInspector]
      public static GameObject SMG_01;

      [HideInInspector]
      public static GameObject SMG_02;

      [HideInInspector]
      public static GameObject SMG_03;

      [HideInInspector]
      public static GameObject SMG_04;

      [HideInInspector]
      public static GameObject RIFLE_01;

      [HideInInspector]
      public static GameObject RIFLE_02;

      [HideInInspector]
      public static GameObject RIFLE_03;

      [HideInInspector]
      public static GameObject SHOTGUN_01;

      /// <summary>
      /// Must run while Camera.main finds a camera, since every block parents to it; with none, the
      /// first block that runs throws.
      /// </summary>
      public static void InstantiateWeapons()
      {
          // Melees
          if (MELEE_01 == null)
          {
              // The path after Weapons/ matches the field name; if no prefab is found,
              // Resources.Load returns null and Instantiate throws. The clone is named after the
              // prefab plus (Clone), so MELEE stays in it for the name test in AddNewWeapon.
              MELEE_01 = Instantiate(Resources.Load("Weapons/MELEE_01" , typeof(GameObject))) as GameObject;
              // SetParent keeps the world position by default, so the next line is needed to snap
              // the weapon to the camera's origin; rotation and scale are not reset.
              MELEE_01.transform.SetParent(Camera.main.transform);
              MELEE_01.transform.localPosition = Vector3.zero;
              // Starts hidden; ChangeWeapon and Melee in WeaponController later toggle it with
              // SetActive.
              MELEE_01.SetActive(false);
          }   

          // Unity's overloaded equality treats a destroyed object as null, so a weapon destroyed
          // along with its camera is rebuilt on the next call.
          if (MELEE_02 == null)
          {
              MELEE_02 = Instantiate(Resources.Load("Weapons/MELEE_02" , typeof(GameObject))) as GameObject;
              MELEE_02.transform.SetParent(Camera.main.transform);
              MELEE_02.transform.localPosition = Vector3.zero;
              MELEE_02.SetActive(false);
          }

          // Pistols
          if (PISTOL_01 == null)
          {
              // WeaponController.Start passes this field straight to AddNewWeapon, which reads its
              // name, so it must be set when this method returns.
              PISTOL_01 = Instantiate(Resources.Load("Weapons/PISTOL_01" , typeof(GameObject))) as GameObject;
              PISTOL_01.transform.SetParent(Camera.main.transform);
              PISTOL_01.transform.localPosition = Vector3.zero;
              PISTOL_01.SetActive(false);
          }

          if (PISTOL_02 == null)
          {
              PISTOL_02 = Instantiate(Resources.Load("Weapons/PISTOL_02" , typeof(GameObject))) as GameObject;
              PISTOL_02.transform.SetParent(Camera.main.transform);
              PISTOL_02.transform.localPosition = Vector3.zero;
              PISTOL_02.SetActive(false);
          }

          if (PISTOL_03 == null)
          {
              PISTOL_03 = Instantiate(Resources.Load("Weapons/PISTOL_03" , typeof(GameObject))) as GameObject;
              PISTOL_03.transform.SetParent(Camera.main.transform);
              PISTOL_03.transform.localPosition = Vector3.zero;
              PISTOL_03.SetActive(false);
          }

          // SMG
          if (SMG_01 == null)
          {
              // Every block repeats the same four steps; a new weapon needs a static field plus a
              // block whose load path uses that name.
              SMG_01 = Instantiate(Resources.Load("Weapons/SMG_01" , typeof(GameObject))) as GameObject;
              SMG_01.transform.SetParent(Camera.main.transform);
              SMG_01.transform.localPosition = Vector3.zero;
              SMG_01.SetActive(false);
          }

          if (SMG_02 == null)
          {
              SMG_02 = Instantiate(Resources.Load("Weapons/SMG_02" , typeof(GameObject))) as GameObject;
              SMG_02.transform.SetParent(Camera.main.transform);
              SMG_02.transform.localPosition = Vector3.zero;
              SMG_02.SetActive(false);
          }

          if (SMG_03 == null)
          {
              SMG_03 = Instantiate(Resources.Load("Weapons/SMG_03" , typeof(GameObject))) as GameObject;
              SMG_03.transform.SetParent(Camera.main.transform);
              SMG_03.transform.localPosition = Vector3.zero;
              SMG_03.SetActive(false);
          }

          if (SMG_04 == null)
          {
              SMG_04 = Instantiate(Resources.Load("Weapons/SMG_04" , typeof(GameObject))) as GameObject;
              SMG_04.transform.SetParent(Camera.main.transform);
              SMG_04.transform.localPosition = Vector3.zero;
              SMG_04.SetActive(false);
          }

          // Rifles
          if (RIFLE_01 == null)
          {
              RIFLE_01 = Instantiate(Resources.Load("Weapons/RIFLE_01" , typeof(GameObject))) as GameObject;
              RIFLE_01.transform.SetParent(Camera.main.transform);
              RIFLE_01.transform.localPosition = Vector3.zero;
              RIFLE_01.SetActive(false);
          }

          if (RIFLE_02 == null)
          {
              RIFLE_02 = Instantiate(Resources.Load("Weapons/RIFLE_02" , typeof(GameObject))) as GameObject;
              RIFLE_02.transform.SetParent(Camera.main.transform);
              RIFLE_02.transform.localPosition = Vector3.zero;
              RIFLE_02.SetActive(false);
          }

          if (RIFLE_03 == null)
          {
              RIFLE_03 = Instantiate(Resources.Load("Weapons/RIFLE_03" , typeof(GameObject))) as GameObject;
              RIFLE_03.transform.SetParent(Camera.main.transform);
              RIFLE_03.transform.localPosition = Vector3.zero;
              RIFLE_03.SetActive(false);
          }

          // Shotgun 
          if (SHOTGUN_01 == null)
          {
              // Its name lacks MELEE, so AddNewWeapon adds it to availableWeapons and ChangeWeapon
              // equips it.
              SHOTGUN_01 = Instantiate(Resources.Load("Weapons/SHOTGUN_01" , typeof(GameObject))) as GameObject;
              SHOTGUN_01.transform.SetParent(Camera.main.transform);
              SHOTGUN_01.transform.localPosition = Vector3.zero;
              SHOTGUN_01.SetActive(false);
          }

      }
  }
