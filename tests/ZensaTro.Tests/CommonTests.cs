/*
 * Checks that the Environment wrapper reports the same user name as System.Environment, and that
 * DataAnnotations validation rejects a StepCreateDto that has no validation image.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ZensaTro.Common.DataTransfer.DTO.Recording;
using Xunit;

namespace ZensaTro.Tests
{
    public class CommonTests
    {
        [Fact]
        public void EnvironmentGivesTheCurrentUserName()
        {
            Assert.Equal(System.Environment.UserName, Common.Environment.Environment.New().UserName);
        }

        [Fact]
        public void StepCreateDtoWithoutAValidationImageFailsValidation()
        {
            var step = new StepCreateDto {Actions = new List<ActionCreateDto>(), InstructionImage = new byte[0]};
            var results = new List<ValidationResult>();

            Assert.False(Validator.TryValidateObject(step, new ValidationContext(step), results, true));
            // Single() also proves that no other member failed, so empty actions and an empty
            // instruction image both pass.
            Assert.Equal(nameof(StepCreateDto.ValidationImage), results.Single().MemberNames.Single());
        }
    }
}
