/*
 * Script routine whose main yields once and then finishes.
 */
using System.Collections;
using System.Collections.Generic;

public class TempRoot : ScriptFunction {
	public override IEnumerator main ()
	{
		yield return 0;
	}
}
