/*
 * Activates the rucavL and rucavR objects together when EnableRucava is called.
 */
using UnityEngine;

public class C_Costum : MonoBehaviour {

	public GameObject rucavL;
	public GameObject rucavR;

	public void EnableRucava(){
		rucavL.SetActive (true);
		rucavR.SetActive (true);
	}
	

}
