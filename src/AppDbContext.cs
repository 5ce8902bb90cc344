using Microsoft.EntityFrameworkCore;

namespace Shared.Data.DbContexts;

/// <summary>
/// The context that every migration names. The migrations carry no entity model or snapshot, so it
/// holds no sets.
/// </summary>
public class AppDbContext(DbContextOptions<AppDbContext> options) : DbContext(options);
