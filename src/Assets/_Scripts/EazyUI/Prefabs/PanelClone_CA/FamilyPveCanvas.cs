/*
 * Empty scene-singleton component; map points parent checkpoint popups under its transform.
 */
using UnityEngine;
using Common.Base;

public class FamilyPveCanvas : MonoSceneSingleton<FamilyPveCanvas> {
}
