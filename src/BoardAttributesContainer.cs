/*
 * Serializable container whose copy constructor copies nothing from its template.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardAttributesContainer
{
	public BoardAttributesContainer( BoardAttributesContainer CopyTemplate )
	{
	}
}
