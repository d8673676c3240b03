/*
 * Shows a warning sign when any of the eleven missions is completed but not yet collected, and
 * hides it otherwise, reading the static MissionsData flags. It runs at Start and whenever
 * MissionsScript calls it after loading or collecting a mission.
 */
using UnityEngine;

public class RewardToCollect : MonoBehaviour
{
    public GameObject warningSign;

    void Start()
    {
        CheckIfNeedsToWarn();
    }

    public void CheckIfNeedsToWarn()
    {
        // Checks stop at the first mission waiting for collection, since one is enough to show the
        // sign.
        if (MissionsData.hasCompletedMission1 && !MissionsData.hasCollectedMission1)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission2 && !MissionsData.hasCollectedMission2)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission3 && !MissionsData.hasCollectedMission3)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission4 && !MissionsData.hasCollectedMission4)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission5 && !MissionsData.hasCollectedMission5)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission6 && !MissionsData.hasCollectedMission6)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission7 && !MissionsData.hasCollectedMission7)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission8 && !MissionsData.hasCollectedMission8)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission9 && !MissionsData.hasCollectedMission9)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission10 && !MissionsData.hasCollectedMission10)
        {
            warningSign.SetActive(true); return;
        }
        if (MissionsData.hasCompletedMission11 && !MissionsData.hasCollectedMission11)
        {
            warningSign.SetActive(true); return;
        }

        // Reached only when no mission is waiting. The test uses activeInHierarchy, so if the
        // sign's parent is inactive, the sign keeps its own active state.
        if (warningSign.activeInHierarchy)
        {
            warningSign.SetActive(false);
        }
    }
}
