/*
 * Six possible outcomes of a dialog: yes, no, rated, remind, declined and closed.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using UnityEngine;


public enum AndroidDialogResult
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
};
