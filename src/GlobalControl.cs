/*
 * Declares shared enums naming enemy and gun kinds, numbered from zero.
 */
using UnityEngine;

public enum ENEMY_TYPE
{
	ENEMY_SOLDIER = 0,
};

public enum GUN_TYPE
{
	M4A1 = 0,
	SNIPER,
	AK47,
	SNIPERHIDDEN,
	HKGUN,
	M9GUN,
};
