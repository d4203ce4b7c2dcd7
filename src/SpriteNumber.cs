/*
 * Draws an integer as a row of column quads in one mesh, each textured with the UVs of a per-digit
 * mesh that SpriteManager baked for the chosen NumberSet. Property setters only mark dirty parts
 * in updateFlags; Commit or ForceUpdateMesh then runs UpdateMesh, which rebuilds geometry on
 * Vertex, copies digit UVs on Vertex or Items, rewrites vertex colors on Color, then clears the
 * flags. The spriteInfo setter must run after SpriteManager.Awake to fill meshes,
 * numberTableLength and digit size; until then no geometry is built.
 */
using UnityEngine;

[AddComponentMenu("ex2D Sprite/Sprite Number")]
[ExecuteInEditMode()]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class SpriteNumber : exSpriteBase {
	/// <summary>
	/// The two auto-size switches raise no flag; UpdateMesh applies them on every call, growing
	/// (autoReSize) or exactly matching (autoFitSize) the column count to the digit string.
	/// </summary>
	[SerializeField]
	protected bool autoReSize_ = true;
	[SerializeField]
	protected bool autoFitSize_;
	[SerializeField]
	protected int number_;
	[SerializeField]
	protected SpriteManager.NumberSet spriteInfo_;
	[SerializeField]
	protected int column_;
	[SerializeField]
	protected NumberAlign numberAlign_;
	[SerializeField]
	protected float characterSpacing_;
	[SerializeField]
	protected Color topColor_ = Color.white;
	[SerializeField]
	protected Color botColor_ = Color.white;

	public string textureGUID = string.Empty;
	public bool trimTexture = true;
	public Rect trimUV = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

	public bool autoReSize {
		get { return autoReSize_; }
		set {
			if (autoReSize_ != value) {
				autoReSize_ = value;
			}
		}
	}

	public bool autoFitSize {
		get { return autoFitSize_; }
		set {
			if (autoFitSize_ != value) {
				autoFitSize_ = value;
			}
		}
	}

	public int number {
		get { return number_; }
		set {
			if (number_ != value) {
				number_ = value;
				// A new value needs only the UV pass, unless auto-sizing changes the column count
				// inside UpdateMesh.
				updateFlags |= UpdateFlags.Items;
			}
		}
	}

	public SpriteManager.NumberSet spriteInfo {
		get { return spriteInfo_; }
		set {
			// No equality check: each assignment reloads the set's meshes, material, digit count
			// and size from SpriteManager.numberControl, indexed by the enum value, and forces a
			// vertex rebuild.
			spriteInfo_ = value;
			meshes = SpriteManager.numberControl[(int)value].spriteMeshes;
			// The material is copied only when the set's prefab had a MeshRenderer.
			if (SpriteManager.numberControl[(int)value].spriteRenderers != null)
				meshRenderer.sharedMaterial = SpriteManager.numberControl[(int)value].spriteRenderers.sharedMaterial;
			numberTableLength = SpriteManager.numberControl[(int)value].numberSpriteLengrh;
			numberWidth = SpriteManager.numberControl[(int)value].width;
			numberHeight = SpriteManager.numberControl[(int)value].height;
			updateFlags |= UpdateFlags.Vertex;			
		}
	}

	public int column {
		get { return column_; }
		set {
			if (column_ != value) {
				column_ = value;
				updateFlags |= UpdateFlags.Vertex;
			}
		}
	}

	public NumberAlign numberAlign {
		get { return numberAlign_; }
		set {
			if (numberAlign_ != value) {
				numberAlign_ = value;
				updateFlags |= UpdateFlags.Vertex;
			}
		}
	}
	
	public float characterSpacing {
		get { return characterSpacing_; }
		set {
			if (characterSpacing_ != value) {
				characterSpacing_ = value;
				updateFlags |= UpdateFlags.Vertex;
			}
		}
	}
	
	public Color topColor {
		get { return topColor_; }
		set {
			if (topColor_ != value) {
				topColor_ = value;
				updateFlags |= UpdateFlags.Color;
			}
		}
	}
	
	public Color botColor {
		get { return botColor_; }
		set {
			if (botColor_ != value) {
				botColor_ = value;
				updateFlags |= UpdateFlags.Color;
			}
		}
	}

	public Color color {
		// Reads back only the top color; setting it paints both rows the same.
		get { return topColor_; }
		set {
			if (topColor_ != value || botColor_ != value) {
				topColor_ = value;
				botColor_ = value;
				updateFlags |= UpdateFlags.Color;
			}
		}
	}

	// uv
	protected Vector2[] uvWork;
	/// <summary>
	/// The array SpriteManager built for the set: entry k is used for digit k, and the last entry
	/// is the filler shown in empty columns and for the minus sign.
	/// </summary>
	protected Mesh[] meshes;
	protected MeshRenderer meshRenderer;
	protected int numberTableLength;
	protected float numberWidth;
	protected float numberHeight;

	/// <summary>
	/// Each call first applies auto-sizing, then runs up to three passes chosen by updateFlags,
	/// then clears the flags; the early returns keep the flags set, so the next call retries.
	/// </summary>
	public void UpdateMesh(Mesh _mesh) {
		// Zero or fewer columns gives an empty mesh.
		if (column_ <= 0) {
			_mesh.Clear();
			return;
		}

		// Digits come from the decimal string, so a negative number adds one '-' character, which
		// counts in the column checks below.
		string numberString = number_.ToString();
		var checkCharLength = numberString.Length;

		// For example, 12345 with column_ 3 grows column_ to 5 and forces a vertex rebuild; a
		// shorter number never shrinks it.
		if (autoReSize_ && checkCharLength > column_) {
			column_ = checkCharLength;
			updateFlags |= UpdateFlags.Vertex;
		}

		// autoFitSize sets column_ to the exact length both ways, so 42 with column_ 5 becomes 2
		// columns.
		if (autoFitSize_) {
			if(checkCharLength != column_) {
				column_ = checkCharLength;
				updateFlags |= UpdateFlags.Vertex;
			}
		}

		// Four vertices and six indices (two triangles) per column.
		int vertsSize = column_ * 4;
		int indexSize = column_ * 6;

		int currVerts = 0;
		int currIndex = 0;

		currVerts += vertsSize;
		currIndex += indexSize;

		// Skipped while no number set is loaded (numberTableLength 0), which leaves the mesh as
		// last cleared.
		if ((updateFlags & UpdateFlags.Vertex) != 0 && numberTableLength > 0) {
			_mesh.Clear();

			// uvWork lives in a field because a later Items-only pass writes into this same array,
			// sized to the column count at this rebuild.
			uvWork = new Vector2[currVerts];
			Vector3[] verts = new Vector3[currVerts];
			Color[] colors = new Color[currVerts];
			int[] indices = new int[currIndex];

			// The y scale is negated, so meshHeight is negative and the y offsets below change
			// sign with it.
			Vector2 scaleMul = new Vector2(scale_.x * ppfScale_.x, -scale_.y * ppfScale_.y);
			float xOffset = 0.0f, yOffset = 0.0f;
			// For 3 columns of width 10 at total x scale 1 with spacing 2: 2 × 2 + 3 × 10 = 34.
			float meshWidth = (column_ - 1) * characterSpacing_ + column_ * numberWidth * scaleMul.x;
			float meshHeight = numberHeight * scaleMul.y;
			float halfW = meshWidth * 0.5f, halfH = meshHeight * 0.5f;

			// The anchor sets where the origin sits within the row; any other value centers it.
			switch (anchor_) {
				case Anchor.UpperLeft:
					xOffset = 0;
					yOffset = -meshHeight;
					break;
				case Anchor.UpperCenter:
					xOffset = -halfW;
					yOffset = -meshHeight;
					break;
				case Anchor.UpperRight:
					xOffset = -meshWidth;
					yOffset = -meshHeight;
					break;
				case Anchor.MiddleLeft:
					xOffset = 0;
					yOffset = -halfH;
					break;
				case Anchor.MiddleCenter:
					xOffset = -halfW;
					yOffset = -halfH;
					break;
				case Anchor.MiddleRight:
					xOffset = -meshWidth;
					yOffset = -halfH;
					break;
				case Anchor.LowerLeft:
					xOffset = 0;
					yOffset = 0;
					break;
				case Anchor.LowerCenter:
					xOffset = -halfW;
					yOffset = 0;
					break;
				case Anchor.LowerRight:
					xOffset = -meshWidth;
					yOffset = 0;
					break;
				default:
					xOffset = -halfW;
					yOffset = -halfH;
					break;
			}

			for (int i = 0; i < column_; ++i) {
				// Left edge of column i is the offset plus i gaps and i digit widths; with the
				// numbers above, i = 2 gives 2 × 2 + 2 × 10 = 24 past xOffset.
				float charactorWidth = xOffset + i * characterSpacing_ + i * numberWidth * scaleMul.x;
				for (int x = 0; x < 2; ++x) {
					for (int y = 0; y < 2; ++y) {
						// n = 0..3 visits the unit corners (0,0), (1,0), (0,1), (1,1), which the
						// triangles below join as (0,1,2) and (2,1,3).
						int n = x * 2 + y;
						float xx = y - 0.5f;
						float yy = x - 0.5f;
						float tempX = xx;
						// Shear skews around the quad center before the +0.5 shift back to 0..1: x
						// moves by -shear.x times the vertical position, y by shear.y times the
						// horizontal.
						xx += yy * -shear_.x + 0.5f;
						yy += tempX * shear_.y + 0.5f;
						float u = charactorWidth + xx * numberWidth * scaleMul.x + offset_.x;
						float v = yOffset + yy * numberHeight * scaleMul.y + offset_.y;
						verts[i * 4 + n] = new Vector3(u, v, 0.0f);
						// Placeholder UVs; the digit pass below supplies the real ones.
						uvWork[i * 4 + n] = new Vector2(0, 0);
						colors[i * 4 + n] = new Color(1, 1, 1, 1);	// 色変更は別処理にしたので一旦白を代入
					}
				}

				indices[i * 6 + 0] = i * 4 + 0;
				indices[i * 6 + 1] = i * 4 + 1;
				indices[i * 6 + 2] = i * 4 + 2;
				indices[i * 6 + 3] = i * 4 + 2;
				indices[i * 6 + 4] = i * 4 + 1;
				indices[i * 6 + 5] = i * 4 + 3;
			}

			_mesh.vertices = verts;
			_mesh.uv = uvWork;
			_mesh.colors = colors;
			_mesh.triangles = indices;
			_mesh.bounds = GetMeshBounds(xOffset, yOffset, meshWidth, meshHeight);
			// The colours were reset to white above, so the Color pass puts them back.
			updateFlags |= UpdateFlags.Color;
		}

		if ((updateFlags & UpdateFlags.Vertex) != 0 || (updateFlags & UpdateFlags.Items) != 0) {
			if (numberTableLength > 0) {
				// 更新無しで抜ける
				if (_mesh.vertexCount <= 0)
					return;

				// 左右中央のオフセット調整
				int offsetNumberPosition = 0;

				// Stops if the filler mesh is missing.
				if(meshes[numberTableLength - 1] == null) { return; }

				// 全種別の数字を表示
				Vector2[] numberSourceUV = meshes[numberTableLength - 1].uv;

				// Every column first gets the filler UVs, so columns no digit covers show the
				// filler.
				for (int i = 0; i < column_; i++) {
					uvWork[i * 4] = numberSourceUV[0];
					uvWork[i * 4 + 1] = numberSourceUV[1];
					uvWork[i * 4 + 2] = numberSourceUV[2];
					uvWork[i * 4 + 3] = numberSourceUV[3];
				}

				// オフセットの切り替え
				switch (numberAlign_) {
					case NumberAlign.Left:
						offsetNumberPosition = 0;
						break;
					case NumberAlign.Center:
						// Integer division: 5 columns and 2 digits give 1, leaving one filler
						// column on the left and two on the right.
						offsetNumberPosition = (column_ - checkCharLength) / 2;
						break;
					case NumberAlign.Right:
						// For example, 5 columns and "42" give 3, so the digits fill columns 3 and
						// 4.
						offsetNumberPosition = column_ - checkCharLength;
						break;
					default:
						offsetNumberPosition = 0;
						break;
				}

				// 以下に行く場合は切り捨て
				if (offsetNumberPosition < 0) {
					// A string wider than the row starts at column 0; "123" in 2 columns aligned
					// right shows "12".
					offsetNumberPosition = 0;
				}

				// UV設定
				for (int i = 0; i < checkCharLength && offsetNumberPosition < column_; i++)	{
					// The character minus 48 turns a digit into a mesh index; a negative number's
					// minus sign has no digit mesh and shows the filler. Digits past the last
					// column are cut off.
					int _index = numberString[i] -48;	// 図一枚あたりが縦長のため、そのままでOK
					if (_index < 0) _index = numberTableLength - 1;
					// Each digit k that appears needs meshes[k] in the set.
					uvWork[offsetNumberPosition * 4]	  = meshes[_index].uv[0];
					uvWork[offsetNumberPosition * 4 + 1] = meshes[_index].uv[1];
					uvWork[offsetNumberPosition * 4 + 2] = meshes[_index].uv[2];
					uvWork[offsetNumberPosition * 4 + 3] = meshes[_index].uv[3];
					offsetNumberPosition++;
				}

				_mesh.uv = uvWork;
			}
		}

		if ((updateFlags & UpdateFlags.Color) != 0) {
			// 更新無しで抜ける
			if (_mesh.vertexCount <= 0)
				return;
			
			// Colors are rebuilt in full: the top color goes on vertices 0 and 1 (the edge at
			// yOffset), the bottom color on vertices 2 and 3.
			Color[] colors = new Color[column_ * 4];

			for (int i = 0; i < column_; ++i)
			{
				var offset = i * 4;
				colors[offset] = colors[offset + 1] = topColor_;
				colors[offset + 2] = colors[offset + 3] = botColor_;
			}
			_mesh.colors = colors;
		}

		// Reached only when no pass returned early.
		updateFlags = UpdateFlags.None;
	}

	/// <summary>
	/// Clears the mesh and raises all three flags, so UpdateMesh rebuilds everything.
	/// </summary>
	public void ForceUpdateMesh(Mesh _mesh) {
		if (_mesh == null) {
			return;
		}
		
		_mesh.Clear();
		updateFlags = UpdateFlags.Vertex | UpdateFlags.Color | UpdateFlags.Items;

		UpdateMesh(_mesh);
	}

	/// <summary>
	/// Applies pending changes to the shared mesh only when the filter and its mesh exist.
	/// </summary>
	public override void Commit() {
		if (meshFilter && meshFilter_.sharedMesh != null) {
			UpdateMesh(meshFilter_.sharedMesh);
		}
	}

	protected override void Awake() {
		// Cached for the material assignment in the spriteInfo setter.
		meshRenderer = GetComponent<MeshRenderer>();
		base.Awake();
	}

	public void Start() {
		if (meshFilter) {
			// Each Start gives the filter a new mesh and builds it in full.
			meshFilter_.sharedMesh = new Mesh();
			ForceUpdateMesh(meshFilter_.sharedMesh);
		}
	}

	public void Clear() {
		if (renderer != null) {
			renderer.sharedMaterial = null;
		}

		if (meshFilter) {
			// Passing true lets DestroyImmediate destroy the mesh even when it is an asset.
			Mesh.DestroyImmediate(meshFilter_.sharedMesh, true);
			meshFilter_.sharedMesh = null;
		}
	}

	public enum NumberAlign {
		Left,
		Center,
		Right,
	}
}
