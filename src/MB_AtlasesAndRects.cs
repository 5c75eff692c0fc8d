using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MB2 atlas object.
/// </summary>
[Serializable]
public class MB_AtlasesAndRects
{
	/// <summary>
	/// The atlases.
	/// </summary>
	public Texture2D[] atlases;
	
	/// <summary>
	/// The mat2rect_map.
	/// </summary>
	public Dictionary<Material,Rect> mat2rect_map;
	
	/// <summary>
	/// The texture property names.
	/// </summary>
	public string[] texPropertyNames;
}

/// <summary>
/// MB multi material.
/// </summary>
[Serializable]
public class MB_MultiMaterial
{
	/// <summary>
	/// The combined material.
	/// </summary>
	public Material combinedMaterial;

	/// <summary>
	/// The source materials.
	/// </summary>
	public List<Material> sourceMaterials = new List<Material>();
}
