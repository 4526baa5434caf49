/*
 * Declares an empty component type derived from MonoSceneSingleton; it adds no fields or behaviour
 * of its own.
 */
using UnityEngine;
using Common;
using Common.Base;
using UnityEngine.SceneManagement;
using Common.Tools;
using DG.Tweening;

public class FamilyPVPCanvas : MonoSceneSingleton<FamilyPVPCanvas>
{
}
