/*
 * Holds BulletSys's list of bullets and its bullet pools, keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class BulletSys
{
	// all the bullets
	private List<Bullet> bullets;
    private string[] keys;
	private Dictionary<string, BulletPool> bulletPools;
}
