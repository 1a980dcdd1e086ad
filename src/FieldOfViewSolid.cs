using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolidLibray;

/// <summary>
/// Cone-shaped view sensor: every 0.2 s it reports targets entering, staying in and leaving the
/// cone through the inherited callbacks, and every frame it rebuilds a mesh showing the cone
/// clipped by obstacles.
/// </summary>
public class FieldOfViewSolid : TriggerEventBase
{

	[SolidName("원뿔 반지름", false)]
	public float viewRadius;                        // 시야 반경
	[SolidName("원뿔 각도" , 0f , 360f, false)]
	public float viewAngle;                         // 시야 각도
	[SolidName(true)]
	public LayerMask targetMask;
	[SolidName(true)]
	public LayerMask obstacleMask;                  // 장애물 체크용 레이어

	[SolidName("원 갯수", false)]
	public int meshResolution;

	/// <summary>
	/// The ring around the cone axis gets circle_90_RoundUnit * 4 points, so each quarter turn is
	/// split evenly; for example 5 gives 20 points, 18 degrees apart.
	/// </summary>
	[SolidName("원 쪼개는 횟수" , "90도를 몇번 쪼갤지 \n 90도 / 5번 * 4방향", false)]
	public int circle_90_RoundUnit;

	[SolidName(true)]
	List<Transform> visibleTargets = new List<Transform>();
	[SolidName(true)]
	List<Transform> visibleTargetsRemember = new List<Transform>();

	[SolidName(true)]
	MeshFilter viewMeshFilter;
	[SerializeField]
	[SolidName(true)]
	Material viewMaterial;                          // 시야 범위 표시용 Material

	[SerializeField]
	[SolidName(true)]
	Transform viewTran;

	Mesh viewMesh;

	[SolidName("바닦면 거리보정", false)]
	public float maskCutawayDst = .1f;              // 바닥면으로부터 어느 높이만큼 시야 범위 표시할지

	/// <summary>
	/// viewTran must be assigned and must carry a MeshRenderer, because both are dereferenced here
	/// without a null check.
	/// </summary>
	void Start()
	{
		viewMeshFilter = viewTran.GetComponent<MeshFilter>();

		if (viewMeshFilter == null)
		{
			viewMeshFilter = viewTran.gameObject.AddComponent<MeshFilter>();
		}

		viewMesh = new Mesh();
		viewMesh.name = "Field Of View Mesh";                   // 이름 붙이고,
		viewMeshFilter.mesh = viewMesh;                         // 변수에 연결

		viewTran.GetComponent<MeshRenderer>().material = viewMaterial;    // 시야 영역의 material 지정

		// Target search runs on a 0.2 s coroutine, while the mesh is redrawn every frame in
		// LateUpdate.
		StartCoroutine(FindTargetsWithDelay(.2f));              // 주기적으로 시야 내 target 검색
	}

	IEnumerator FindTargetsWithDelay(float delay)                    // 검색은 자주 호출하면 성능 안 좋으니 지연 간격마다 호출
	{
		while (true)
		{
			yield return new WaitForSeconds(delay);
			FindVisibleTargets();
		}
	}

	void LateUpdate()
	{
		// 실제 시야 표시
		DrawFieldOfView();                                          // 매 프레임 시야 범위 mesh 갱신
	}

	void FindVisibleTargets()
	{                                                              // 시야 체크 수행
		// visibleTargets holds only the current scan; visibleTargetsRemember carries targets
		// across scans so enter, stay and exit can be told apart.
		visibleTargets.Clear();

		Collider[] targetsInViewRadius = Physics.OverlapSphere(viewTran.position, viewRadius, targetMask);
		// 시야 반경 내에 target이 들어가면 검색 시작
		for (int i = 0; i < targetsInViewRadius.Length; i++)
		{
			Transform target = targetsInViewRadius[i].transform;
			Vector3 dirToTarget = (target.position - viewTran.position).normalized;
			// 시야 반경 내에 target이 들어온 경우, target 방향 구함
			if (Vector3.Angle(viewTran.forward, dirToTarget) < viewAngle / 2)
			{                                                               // 시야각 내에 target이 들어왔는지
				float dstToTarget = Vector3.Distance(viewTran.position, target.position);
				// 시야각 내에 들어온 경우에 시선 방해 체크용 장애물 레이어 체크
				if (!Physics.Raycast(viewTran.position, dirToTarget, dstToTarget, obstacleMask))
				{                                                               // 시선 방향 따라 도달거리까지 장애물 체크, ray에 장애물 체크됐는지(true) 아닌지(false)
					visibleTargets.Add(target);
				}
			}
		}

		// Exits are only detected when visibleExit is set; without it, targets that left stay
		// remembered and are later reported as staying.
		if (visibleExit != null)
		{
			for (int i = 0; i < visibleTargetsRemember.Count; i++)
			{
				if (visibleTargets.IndexOf(visibleTargetsRemember[i]) < 0)
				{
					visibleExit(visibleTargetsRemember[i]);
					// Removing from the list being walked shifts later items down, so i is stepped
					// back to avoid skipping one.
					visibleTargetsRemember.Remove(visibleTargetsRemember[i]);
					i--;
				}
			}
		}

		for (int i = 0; i < visibleTargets.Count; i++)
		{
			// A target is only remembered when visibleEnter is set, so with no enter callback,
			// stay never fires either.
			if (visibleTargetsRemember.IndexOf(visibleTargets[i]) >= 0)
			{
				if (visibleStay != null)
					visibleStay(visibleTargets[i]);
			}
			else if (visibleEnter != null)
			{
				visibleEnter(visibleTargets[i]);
				visibleTargetsRemember.Add(visibleTargets[i]);
			}
		}
	}

	// z축,x축 offset
	Vector3[,] anlgeVertexPos(int stepCount, float halfAngle, float stepAngleSize, float stepAngleRoundSize, int stepCountRound)
	{
		Vector3[,] viewPoints = new Vector3[stepCount, stepCountRound];
		ViewCastInfo newViewCast = new ViewCastInfo();
		for (int i = stepCount; i > 0; i--)                        // 0 이상인 경우
		{
			float angle = stepAngleSize * i;
			Vector3 parentPos = DirFromAngle(angle, true);
			for (int j = 0; j < stepCountRound; ++j)
			{
				angle = stepAngleRoundSize * j;
				ViewCastInfo startViewCast = ViewCastRound(angle, parentPos, i, stepCountRound);
				// 해당 각도만큼 회전한 방향 저장 startViewCast
				viewPoints[i - 1, j] = startViewCast.point;
				newViewCast = startViewCast;
			}
		}
		return viewPoints;
	}

	/// <summary>
	/// meshResolution and circle_90_RoundUnit must both be at least 1; zero gives a division by
	/// zero or an empty ring, and the mesh indexing uses stepCount - 1.
	/// </summary>
	void DrawFieldOfView()
	{                                                               // 시야각 그려주는 함수
		int stepCount = meshResolution;
		float halfAngle = viewAngle / 2f;
		// For example, a viewAngle of 90 with meshResolution 3 gives rings at 15, 30 and 45
		// degrees from forward.
		float stepAngleSize = halfAngle / stepCount;           // 광선 방향 회전하는 각도
		int stepCountRound = circle_90_RoundUnit * 4;
		float stepAngleRoundSize = 360f / stepCountRound;
		Vector3[,] viewPoints = anlgeVertexPos(stepCount, halfAngle, stepAngleSize, stepAngleRoundSize, stepCountRound);
		DrawSingleVertex(viewPoints, stepCount, halfAngle, stepAngleSize, stepAngleRoundSize, stepCountRound);
	}

	private void DrawSingleVertex(Vector3[,] viewPoints, int stepCount, float halfAngle, float stepAngleSize, float stepAngleRoundSize, int stepCountRound)
	{
		// One vertex per ring point, plus the origin at index 0 and the far tip at vertexCount -
		// 1.
		int vertexCount = stepCount * stepCountRound + 2;
		// The arrays are sized generously; unused vertex slots stay at the origin, and unused
		// triangle slots stay 0, which gives degenerate triangles.
		Vector3[] vertices = new Vector3[(vertexCount - 2) * 6];
		int[] triangles = new int[(vertexCount - 1) * 6];

		vertices[0] = Vector3.zero;           // 시작점은 오브젝트 원점

		// The tip is the distance to the first obstacle straight ahead, or viewRadius when nothing
		// is hit.
		if (Physics.Raycast(viewTran.position, viewTran.forward * viewRadius, out RaycastHit hit, viewRadius, obstacleMask))    // 정면에 광선 쏨
		{
			vertices[vertexCount - 1] = Vector3.forward * hit.distance; // 정면 광선 사이에 이게 위쪽, 아래쪽 시야각이 맞닿음
		}
		else
		{
			vertices[vertexCount - 1] = Vector3.forward * viewRadius;
		}

		int triangleIndex = 0;

		// triangles 삼각형 방향 잡을때 바깥쪽을 바라보게 잡으려면 시계방향으로 그려야 한다고 합니다...
		for (int y = 0 ; y < stepCountRound - 1; y++)
		{
			// Points are moved into viewTran's local space, because the mesh sits on that
			// transform, then pushed forward by maskCutawayDst.
			vertices[y + 1] = viewTran.InverseTransformPoint(viewPoints[stepCount - 1 , y]) + Vector3.forward * maskCutawayDst;

			triangles[triangleIndex++] = 0;
			triangles[triangleIndex++] = y + 1;
			triangles[triangleIndex++] = y + 2;
		}
		vertices[stepCountRound] = viewTran.InverseTransformPoint(viewPoints[stepCount - 1, stepCountRound - 1]) + Vector3.forward * maskCutawayDst;

		triangles[triangleIndex++] = 0;
		triangles[triangleIndex++] = stepCountRound;
		triangles[triangleIndex++] = 1;

		// Mesh ring i holds grid row stepCount - i - 1, so the rings run from the outer edge
		// inward toward the axis, and each pair of neighbouring rings is stitched with two
		// triangles per step.
		for (int i = 1; i < stepCount; i++)	// 벡터 진행 
		{
			for (int j = 0; j < stepCountRound - 1; j++)	// 1회 벡터의 순회하며 삼각형을 그림 90도 따져서 4배 해줌 360도 일때
			{
				vertices[i * stepCountRound + j + 1] = viewTran.InverseTransformPoint(viewPoints[stepCount - i - 1, j]) + Vector3.forward * maskCutawayDst;
				triangles[triangleIndex++] = i * stepCountRound + j + 1;							//현재 각 지점(y축)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 1;						//이전 각 지점(y축 안에서 한 칸위)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;						//이전 각 지점의 다음 방향(y축에서 한칸 위 다음) 시계방향
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;						//이전 각 지점의 오른쪽(y축에서 한 칸위 기준에서 다음)
				triangles[triangleIndex++] = i * stepCountRound + j + 2;							//이후 각 지점의 다음(y축 기준 현재에서 한 칸 위 기준에서 오른쪽)
				triangles[triangleIndex++] = i * stepCountRound + j + 1;							//이후 각 지점(다음) 시계방향
			}
			vertices[i * stepCountRound + stepCountRound] = viewTran.InverseTransformPoint(viewPoints[stepCount - i - 1, stepCountRound - 1]) + Vector3.forward * maskCutawayDst;
			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;
			triangles[triangleIndex++] = i * stepCountRound + 1;
			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;
		}
		// Caps the innermost ring to the tip. When x is stepCountRound - 1, the index x + 2
		// reaches the next ring slot, an unset vertex at the origin.
		for (int x = 0; x < stepCountRound; x++)
		{
			triangles[triangleIndex++] = vertexCount - 1;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 1;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 2;
		}
		triangles[triangleIndex++] = vertexCount - 1;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + stepCountRound;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + 1;

		// Clear comes before assigning vertices, so the old triangle indices never point past a
		// shorter vertex array.
		viewMesh.Clear();

		viewMesh.vertices = vertices;
		viewMesh.triangles = triangles;
		viewMesh.RecalculateNormals();
	}

	/// <summary>
	/// Same layout as DrawSingleVertex, but every triangle is added a second time with reversed
	/// winding, so the surface shows from both sides.
	/// </summary>
	private void DrawDoubleVertex(Vector3[,] viewPoints, int stepCount, float halfAngle, float stepAngleSize, float stepAngleRoundSize, int stepCountRound)
	{
		int vertexCount = stepCount * stepCountRound + 2;
		Vector3[] vertices = new Vector3[(vertexCount - 2) * 6];
		int[] triangles = new int[(vertexCount - 1) * 6 + (vertexCount - 2) * 6];

		vertices[0] = Vector3.zero;           // 시작점은 오브젝트 원점

		if (Physics.Raycast(viewTran.position, viewTran.forward * viewRadius, out RaycastHit hit, viewRadius, obstacleMask))    // 정면에 광선 쏨
		{
			vertices[vertexCount - 1] = Vector3.forward * hit.distance; // 정면 광선 사이에 이게 위쪽, 아래쪽 시야각이 맞닿음
		}
		else
		{
			vertices[vertexCount - 1] = Vector3.forward * viewRadius;
		}

		int triangleIndex = 0;

		// triangles 삼각형 방향 잡을때 바깥쪽을 바라보게 잡으려면 시계방향으로 그려야 한다고 합니다...
		for (int y = 0; y < stepCountRound - 1; y++)
		{
			vertices[y + 1] = viewTran.InverseTransformPoint(viewPoints[stepCount - 1, y]) + Vector3.forward * maskCutawayDst;

			triangles[triangleIndex++] = 0;
			triangles[triangleIndex++] = y + 1;
			triangles[triangleIndex++] = y + 2;
		}
		vertices[stepCountRound] = viewTran.InverseTransformPoint(viewPoints[stepCount - 1, stepCountRound - 1]) + Vector3.forward * maskCutawayDst;

		triangles[triangleIndex++] = 0;
		triangles[triangleIndex++] = stepCountRound;
		triangles[triangleIndex++] = 1;

		for (int i = 1; i < stepCount; i++) // 벡터 진행 
		{
			for (int j = 0; j < stepCountRound - 1; j++)    // 1회 벡터의 순회하며 삼각형을 그림 90도 따져서 4배 해줌 360도 일때
			{
				vertices[i * stepCountRound + j + 1] = viewTran.InverseTransformPoint(viewPoints[stepCount - i - 1, j]) + Vector3.forward * maskCutawayDst;
				triangles[triangleIndex++] = i * stepCountRound + j + 1;                            //현재 각 지점(y축)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 1;                      //이전 각 지점(y축 안에서 한 칸위)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;                      //이전 각 지점의 다음 방향(y축에서 한칸 위 다음) 시계방향
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;                      //이전 각 지점의 오른쪽(y축에서 한 칸위 기준에서 다음)
				triangles[triangleIndex++] = i * stepCountRound + j + 2;                            //이후 각 지점의 다음(y축 기준 현재에서 한 칸 위 기준에서 오른쪽)
				triangles[triangleIndex++] = i * stepCountRound + j + 1;                            //이후 각 지점(다음) 시계방향
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 1;                      //이전 각 지점(y축 안에서 한 칸위)
				triangles[triangleIndex++] = i * stepCountRound + j + 1;                            //현재 각 지점(y축)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;                      //이전 각 지점의 다음 방향(y축에서 한칸 위 다음) 시계방향
				triangles[triangleIndex++] = i * stepCountRound + j + 2;                            //이후 각 지점의 다음(y축 기준 현재에서 한 칸 위 기준에서 오른쪽)
				triangles[triangleIndex++] = (i - 1) * stepCountRound + j + 2;                      //이전 각 지점의 오른쪽(y축에서 한 칸위 기준에서 다음)
				triangles[triangleIndex++] = i * stepCountRound + j + 1;                            //이후 각 지점(다음) 시계방향
			}
			vertices[i * stepCountRound + stepCountRound] = viewTran.InverseTransformPoint(viewPoints[stepCount - i - 1, stepCountRound - 1]) + Vector3.forward * maskCutawayDst;

			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;
			triangles[triangleIndex++] = i * stepCountRound + 1;
			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;

			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = (i - 1) * stepCountRound + 1;
			triangles[triangleIndex++] = i * stepCountRound + stepCountRound;
			triangles[triangleIndex++] = i * stepCountRound + 1;
		}
		for (int x = 0; x < stepCountRound; x++)
		{
			triangles[triangleIndex++] = vertexCount - 1;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 1;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 2;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 1;
			triangles[triangleIndex++] = vertexCount - 1;
			triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + x + 2;
		}
		triangles[triangleIndex++] = vertexCount - 1;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + stepCountRound;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + 1;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + stepCountRound;
		triangles[triangleIndex++] = vertexCount - 1;
		triangles[triangleIndex++] = (stepCount - 1) * stepCountRound + 1;

		viewMesh.Clear();

		viewMesh.vertices = vertices;
		viewMesh.triangles = triangles;
		viewMesh.RecalculateNormals();
	}

	/// <summary>
	/// Editor preview: draws a small sphere at every ray end point, using the same inputs as
	/// DrawFieldOfView.
	/// </summary>
	public void OnDrawGizmos() {
		int stepCount = meshResolution;
		float halfAngle = viewAngle / 2f;
		float stepAngleSize = halfAngle / stepCount;           // 광선 방향 회전하는 각도
		int stepCountRound = circle_90_RoundUnit * 4;
		float stepAngleRoundSize = 360f / stepCountRound;
		Vector3[,] viewPoints = anlgeVertexPos(stepCount, halfAngle, stepAngleSize, stepAngleRoundSize, stepCountRound);
		Gizmos.color = Color.yellow;
		for (int i = 0; i < stepCount; i++)	// 벡터 진행 
		{
			for (int j = 0; j < stepCountRound; j++)	// 각 원의 지점마다 구 표시
			{
				Gizmos.DrawSphere(viewPoints[i, j], 0.05f);
			}
		}
	}

	public struct ViewCastInfo
	{
		// 시야 범위 표시 시 사용
		public bool hit;            // 시야에 뭔가 닿았는지(true) 아닌지(false)

		public Vector3 point;       // 시야각 도달거리
		public float dst;           // 거리 도달거리
		public float angle;         // 시야각
		public int circleNum;

		// 생성자
		public ViewCastInfo(bool _hit, Vector3 _point, float _dst, float _angle, int _circleNum)
		{                               // 새로운 값을 받아서 변경되는 함수
			hit = _hit;
			point = _point;
			dst = _dst;
			angle = _angle;
			circleNum = _circleNum;
		}
	}

	public struct EdgeInfo
	{
		public Vector3 pointA;
		public Vector3 pointB;

		public EdgeInfo(Vector3 _pointA, Vector3 _pointB)
		{
			pointA = _pointA;
			pointB = _pointB;
		}
	}




	/// <summary>
	/// Turns a ring angle into a world direction: the unit circle in local XY is scaled by the
	/// ring's sideways part (parent.x), and its forward part is taken as parent.z. The ray is cut
	/// short at the first obstacle, or runs to the full viewRadius.
	/// </summary>
	ViewCastInfo ViewCastRound(float globalAngle, Vector3 parent, int circleNum, int maxRound)
	{
		// RayCast로 시야각 범위 방해 체크하고, 시야각 도달거리와 각도 정보 담긴 ViewCastInfo 구조체 멤버변수 리턴
		Vector3 dir = DirFromRound(globalAngle, true);       // Angle 도단위 방향을 radian단위 방향으로 변경
		dir *= parent.x;
		dir.z = parent.z;
		dir = viewTran
			
			.TransformDirection(dir);

		if (Physics.Raycast(viewTran.position, dir, out RaycastHit hit, viewRadius, obstacleMask))
		{                                           // 시선 방해하는 장애물 체크
			return new ViewCastInfo(true, hit.point, hit.distance, globalAngle, circleNum);
		}
		else
		{
			return new ViewCastInfo(false, viewTran.position + dir.normalized * viewRadius, viewRadius, globalAngle, circleNum);
		}
	}
	public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal) {     // 도 단위로 각도 받는데 Vector3는 radian 단위로 받으니 변환
		if (!angleIsGlobal) {                               // 글로벌 각도가 아니다
			angleInDegrees += viewTran.eulerAngles.y;       // 에디터 기준 오브젝트의 y값을 추가해준다.
		}

		// Angle 0 points along +Z and positive angles turn toward +X, for example 90 gives
		// (1,0,0).
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
		// 유니티에서는 Vector3의 forward 값을 (0,0,1)로 설정
		// 회전에 생각하는 기본좌표계에서는 (1,0,0)을 기준
		// 유니티는 (0,0,1)가 정면, 즉 (0,0,1)을 (1,0,0)으로 생각하고 기본좌표계 공식을 그대로 적용하도록 아래와 같이 해주는 것
		// Y축을 기준으로 회전하려면 P:(1,0,0)을 (0,0,1)로 변경해줘야함. 따라서 xp = 0, yp = 1
		// 각도의 끝은 0,0,1
		// 유니티는 Y축 기준으로 회전할 때 시계방향
	}
	public Vector3 DirFromRound(float angleInDegrees, bool angleIsGlobal) {     // 도 단위로 각도 받는데 Vector3는 radian 단위로 받으니 변환
																				// z축 기준으로 돌아가도 Y축이 공유하니까 Y축을 기준삼는다.
		if (!angleIsGlobal) {                               // 글로벌 각도가 아니다
			angleInDegrees += viewTran.eulerAngles.z;       // 에디터 기준 오브젝트의 Z값을 추가
		}

		// Angle 0 points along +Y and 90 points along +X, so the ring starts at the top and goes
		// clockwise when seen from the front.
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), Mathf.Cos(angleInDegrees * Mathf.Deg2Rad), 0);
		// 유니티에서는 Vector3의 forward 값을 (0,0,1)로 설정
		// 회전에 생각하는 기본좌표계에서는 (1,0,0)을 기준
		// 각도의 끝은 0,1,0
		// 유니티는 Z축 기준으로 회전할 때 시계방향
		// 그래서 상선이 시작점... 그 후 각도의 반지름을 삼각함수로 오프셋을 잡아야한다. X = Sin , Y = Cos

	}
}
