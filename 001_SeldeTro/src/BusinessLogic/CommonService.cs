using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic
{
    public class ValidateCurrentUserTypeResponse
    {
        public bool isValid { get; set; }
    }

    /// <summary>Checks on the lock's context.</summary>
    public class CommonService
    {
        private readonly CustomDbContext _context;

        public CommonService(CustomDbContext context) => _context = context;

        /// <summary>Valid when the logged-in user is one of the store's users.</summary>
        public async Task<ValidateCurrentUserTypeResponse> ValidateCurrentUserTypeAsync()
        {
            int? id = staticClassApplication.CurrentLoggedInUser?.Id;
            return new ValidateCurrentUserTypeResponse { isValid = _context != null && id != null && await _context.Users.AnyAsync(u => u.Id == id) };
        }
    }
}
