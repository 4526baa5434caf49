/*
 * Bundles one tower bullet's GameObject and its bullet controllers with the controller of the
 * tower that owns it.
 */
using UnityEngine;

public class TowerBulletInfo
{
	public GameObject BulletGameObject;
	public TowerBullet TowerBulletComponent;
    public StoneBulletController StoneBulletControllerComponent;
    public IceBulletController IceBulletControllerComponent;
    public TowerController OwnerTowerController;
}
