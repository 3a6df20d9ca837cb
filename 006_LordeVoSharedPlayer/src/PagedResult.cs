/*
 * Carries one page of items with its page number, page size and overall item count.
 */
using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

public sealed record PagedResult<T>(
    IReadOnlyList<T> Items,
    int Page,
    int PageSize,
    int TotalCount);
