/*
 * Entity Framework context that holds the Identity tables for mUsuario plus prices, products,
 * subscriptions, images, industries, sub-industries, countries and messages, with the
 * relationships among them set in OnModelCreating.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using OxygenApi.Models;

namespace OxygenApi.Data
{
    public class AppDContext : IdentityDbContext<mUsuario>
    {
        public AppDContext(DbContextOptions<AppDContext> options)
            : base(options)
        {
        }

        public DbSet<mPrices> mPrices { get; set; }

        public DbSet<mProducts> mProducts { get; set; }

        public DbSet<mSubscription> mSubscription { get; set; }

        public DbSet<mImages> mImages { get; set; }

        public DbSet<mIndustria> mIndustria { get; set; }

        public DbSet<mSubIndustria> mSubIndustria { get; set; }

        public DbSet<Paises> Paises { get; set; }

        public DbSet<mMensaje> Mensajes { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The base call configures the Identity schema and must run before the customizations
            // below that build on mUsuario.
            base.OnModelCreating(modelBuilder);

            // An alternate key on Email makes it unique and required for every user.
            modelBuilder.Entity<mUsuario>()
                  .HasAlternateKey(b => new { b.Email });

            // Prices and images each belong to one product, and a product holds many of each.
            modelBuilder.Entity<mPrices>()
                .HasOne(b => b.mProducts)
                .WithMany(i => i.mPrices);

            modelBuilder.Entity<mImages>()
               .HasOne(b => b.mProducts)
               .WithMany(i => i.mImages);

            modelBuilder.Entity<mSubscription>()
              .HasOne(b => b.mUsuario)
              .WithMany(i => i.mSubscription);

            // Deleting an industry sets its sub-industries' link to null instead of deleting them.
            modelBuilder.Entity<mSubIndustria>()
                .HasOne(b => b.mIndustria)
                .WithMany(i => i.subIndustrias)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
