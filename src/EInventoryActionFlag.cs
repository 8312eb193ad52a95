/*
 * Bit flags for inventory actions; Unlock and Give combined give 3.
 */
using System;

[Flags]
public enum EInventoryActionFlag
{
	None	= 0,
     
	Unlock	= 1,
	Give	= 2,
}
