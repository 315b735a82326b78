/*
 * Scene-wide access point for crystal slot objects: Start registers the instance and turns on the
 * slot of each crystal whose Equipped is 1, and ShowCrystalSlot plays the particle effect at a
 * slot before turning it on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrystalSlotMgr : MonoBehaviour
{
    public GameObject[] slots;
    public Transform effectTrans;
    public ParticleSystem baoshiParticle;

    private static CrystalSlotMgr _instance;

    public static CrystalSlotMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    void Start()
    {
        _instance = this;
        List<CrystalData> crystals = ShopData.Instance.GetMyCrystalList();
        foreach (CrystalData crystal in crystals)
        {
            if (crystal.Equipped == 1)
            {
                // Slots are indexed by ID minus one, so crystal 1 uses slots[0].
                slots[crystal.CrystalID - 1].SetActive(true);
            }
        }
    }

    void OnDestroy()
    {
        if (_instance)
        {
            _instance = null;
        }
    }

    public void ShowCrystalSlot(int slot_index)
    {
        effectTrans.position = slots[slot_index - 1].transform.position;
        baoshiParticle.Play();
        slots[slot_index - 1].SetActive(true);
    }
}
