/*
 * Steers the object around a play area each frame by summing weighted directions: toward a wander
 * target near the area's center, away from the nearest object tagged "Enemy", a constant pull
 * toward center, and away from nearby edges. The sum is normalized, blended into the current
 * heading for smooth turns, applied as a world-space move, and the position is then clamped to the
 * area. The area is the main camera's orthographic view unless custom bounds are enabled, and each
 * helper recomputes it on every call.
 */
using UnityEngine;

public class PlayerFleeController : MonoBehaviour
{
    [Header("Движение")]
    [SerializeField] private float moveSpeed = 3f;           // Скорость движения
    [SerializeField] private float wanderChangeInterval = 1.2f; // Как часто выбирать новое направление
    [SerializeField] private float turnSmoothing = 5f;       // Плавность поворота

    [Header("Избегание врагов")]
    [SerializeField] private float enemyDetectionRadius = 5f;
    [SerializeField] private float repulsionStrength = 1f;

    [Header("Привязка к центру")]
    [SerializeField] private float centerWanderRadius = 2.5f; // Насколько далеко игрок может уходить от центра
    [SerializeField] private float centerAttraction = 0.2f;   // Насколько сильно тянет обратно к центру

    [Header("Границы")]
    [SerializeField] private float edgeAvoidDistance = 1.5f;
    [SerializeField] private float edgeRepulsionStrength = 2f;
    [SerializeField] private bool useCustomBounds = false;
    [SerializeField] private Bounds customBounds = new Bounds(Vector3.zero, new Vector3(20f, 15f, 0f));

    private Transform nearestEnemy;
    private Vector3 wanderTarget;
    private float wanderTimer;
    /// <summary>
    /// Heading actually travelled; kept between frames so turns blend gradually, and used as
    /// fallback when the desired direction is zero.
    /// </summary>
    private Vector3 currentMoveDirection;

    private void Start()
    {
        // Seeds the first heading toward the first wander point, falling back to +x if the object
        // already stands on it, and starts a full retarget interval.
        wanderTarget = GetRandomPointInCenterZone();
        currentMoveDirection = (wanderTarget - transform.position).normalized;
        if (currentMoveDirection == Vector3.zero)
            currentMoveDirection = Vector3.right;

        wanderTimer = wanderChangeInterval;
    }

    private void Update()
    {
        FindNearestEnemy();

        Bounds bounds = GetBounds();
        Vector3 pos = transform.position;
        Vector3 center = bounds.center;

        // === 1. Обновление цели блуждания ===
        wanderTimer -= Time.deltaTime;
        // A new target is picked when the timer runs out or the object comes within 0.2 units of
        // the current one.
        bool reachedTarget = (wanderTimer <= 0f) || (Vector3.Distance(pos, wanderTarget) < 0.2f);

        // Если нет врагов — возвращаемся в центр
        if (!reachedTarget && nearestEnemy == null && Vector3.Distance(pos, center) > centerWanderRadius)
        {
            // With no enemy present and the object beyond centerWanderRadius from center,
            // retargeting is forced even while the timer still runs.
            reachedTarget = true;
        }

        if (reachedTarget)
        {
            // Such an object heads straight for the center; otherwise, including whenever any
            // enemy exists, a fresh random point near the center is chosen.
            if (nearestEnemy == null && Vector3.Distance(pos, center) > centerWanderRadius)
            {
                // Возврат в центр
                wanderTarget = center;
            }
            else
            {
                // Новая случайная точка в пределах безопасного радиуса от центра
                wanderTarget = GetRandomPointInCenterZone();
            }
            wanderTimer = wanderChangeInterval;
        }

        // === 2. Основное направление — к цели блуждания ===
        Vector3 desiredDirection = (wanderTarget - pos).normalized;
        // Zero occurs when the object sits exactly on the target; reusing the current heading
        // avoids a zero vector.
        if (desiredDirection == Vector3.zero)
            desiredDirection = currentMoveDirection;

        // === 3. Избегание врагов ===
        if (nearestEnemy != null)
        {
            float distToEnemy = Vector3.Distance(pos, nearestEnemy.position);
            // The push scales linearly from repulsionStrength at zero distance to 0 at the radius:
            // 2 units away with radius 5 and strength 1 adds 0.6 times the flee direction.
            if (distToEnemy < enemyDetectionRadius)
            {
                Vector3 fleeDir = (pos - nearestEnemy.position).normalized;
                float influence = (1f - distToEnemy / enemyDetectionRadius) * repulsionStrength;
                desiredDirection += fleeDir * influence;
            }
        }

        // === 4. Притяжение к центру (дополнительно) ===
        if (Vector3.Distance(pos, center) > 0.01f)
        {
            // Applied every frame, with or without enemies, and skipped within 0.01 units of
            // center where this direction would be undefined.
            Vector3 towardCenter = (center - pos).normalized;
            desiredDirection += towardCenter * centerAttraction;
        }

        // === 5. Избегание границ ===
        Vector3 edgeRepulsion = Vector3.zero;
        float distLeft = pos.x - bounds.min.x;
        float distRight = bounds.max.x - pos.x;
        float distBottom = pos.y - bounds.min.y;
        float distTop = bounds.max.y - pos.y;

        // Each side pushes away with a weight growing from 0 at edgeAvoidDistance to 1 at the
        // edge: 0.5 units from the left with distance 1.5 gives 1 - 0.5 / 1.5 ≈ 0.67 to the right,
        // doubled by strength 2 to about 1.33.
        if (distLeft < edgeAvoidDistance) edgeRepulsion += Vector3.right * (1f - distLeft / edgeAvoidDistance);
        if (distRight < edgeAvoidDistance) edgeRepulsion += Vector3.left * (1f - distRight / edgeAvoidDistance);
        if (distBottom < edgeAvoidDistance) edgeRepulsion += Vector3.up * (1f - distBottom / edgeAvoidDistance);
        if (distTop < edgeAvoidDistance) edgeRepulsion += Vector3.down * (1f - distTop / edgeAvoidDistance);

        desiredDirection += edgeRepulsion * edgeRepulsionStrength;

        // === 6. Нормализация и плавное движение ===
        desiredDirection.Normalize();
        // Vector3.Lerp clamps its factor to 1; with turnSmoothing 5 at 60 fps the heading moves
        // about 8% (5 * 0.0167) toward the desired direction per frame. Renormalizing keeps speed
        // constant, since a blend of two unit vectors is shorter than 1.
        currentMoveDirection = Vector3.Lerp(currentMoveDirection, desiredDirection, turnSmoothing * Time.deltaTime);
        currentMoveDirection = currentMoveDirection.normalized;

        transform.Translate(currentMoveDirection * moveSpeed * Time.deltaTime, Space.World);

        // Clamping after the move keeps the position inside the area even when the steering forces
        // do not stop it first.
        ClampPositionToBounds();
    }

    // === ВСПОМОГАТЕЛЬНЫЕ МЕТОДЫ ===

    private Vector3 GetRandomPointInCenterZone()
    {
        // Picks a point in a disc of radius centerWanderRadius around the area center, then pulls
        // it at least 0.2 units inside each edge so the target lies within the area that
        // ClampPositionToBounds allows.
        Bounds bounds = GetBounds();

        // Точка в круге радиусом centerWanderRadius вокруг центра
        Vector2 randomCircle = Random.insideUnitCircle * centerWanderRadius;
        Vector3 target = bounds.center + new Vector3(randomCircle.x, randomCircle.y, 0f);

        // Убедимся, что точка в пределах границ (но может быть почти у края)
        target.x = Mathf.Clamp(target.x, bounds.min.x + 0.2f, bounds.max.x - 0.2f);
        target.y = Mathf.Clamp(target.y, bounds.min.y + 0.2f, bounds.max.y - 0.2f);

        return target;
    }

    private void FindNearestEnemy()
    {
        // No distance limit here, so nearestEnemy is set whenever at least one tagged object
        // exists; the detection radius only matters later in Update. It stays null when none are
        // found.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        float minDist = Mathf.Infinity;
        nearestEnemy = null;

        foreach (var enemy in enemies)
        {
            if (enemy == null) continue;
            float dist = Vector3.Distance(transform.position, enemy.transform.position);
            if (dist < minDist)
            {
                minDist = dist;
                nearestEnemy = enemy.transform;
            }
        }
    }

    private void ClampPositionToBounds()
    {
        Bounds bounds = GetBounds();
        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, bounds.min.x, bounds.max.x);
        pos.y = Mathf.Clamp(pos.y, bounds.min.y, bounds.max.y);
        transform.position = pos;
    }

    /// <summary>
    /// Called several times per frame, so with camera bounds a moving camera moves the area along
    /// with it.
    /// </summary>
    private Bounds GetBounds()
    {
        if (!useCustomBounds)
            return GetCameraBounds();

        return customBounds;
    }

    private Bounds GetCameraBounds()
    {
        Camera cam = Camera.main;
        // Without a main camera the error is logged and a 10 by 10 area at the origin is used
        // instead.
        if (cam == null)
        {
            Debug.LogError("Main Camera не найдена!");
            return new Bounds(Vector3.zero, Vector3.one * 10f);
        }

        // orthographicSize is half the view height: size 5 with a 16:9 aspect gives 10 high by
        // about 17.8 wide, centered on the camera.
        float camHeight = cam.orthographicSize * 2f;
        float camWidth = camHeight * cam.aspect;

        return new Bounds(
            cam.transform.position,
            new Vector3(camWidth, camHeight, 0f)
        );
    }
}
